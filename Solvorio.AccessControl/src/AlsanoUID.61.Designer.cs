namespace Solvorio.AccessControl
{
    internal partial class AlsanoUID {

        internal static string ed5a7361_02bf_4b94_afb8_19fe7145f05a {
            get {
                return ResourceManager.GetString("ed5a7361-02bf-4b94-afb8-19fe7145f05a", resourceCulture);
            }
        }
        
        internal static string ed5d980c_18e8_4da5_bcb6_01092a54904c {
            get {
                return ResourceManager.GetString("ed5d980c-18e8-4da5-bcb6-01092a54904c", resourceCulture);
            }
        }
        
        internal static string ed6d671b_8212_41d9_ab01_7065b7876266 {
            get {
                return ResourceManager.GetString("ed6d671b-8212-41d9-ab01-7065b7876266", resourceCulture);
            }
        }
        
        internal static string ed6fd62f_d5cd_420b_8660_1e5fcd783355 {
            get {
                return ResourceManager.GetString("ed6fd62f-d5cd-420b-8660-1e5fcd783355", resourceCulture);
            }
        }
        
        internal static string ed70e1d9_5488_44e6_a31a_d22f9d5b8c56 {
            get {
                return ResourceManager.GetString("ed70e1d9-5488-44e6-a31a-d22f9d5b8c56", resourceCulture);
            }
        }
        
        internal static string ed7a177f_18dd_4c9e_859a_02906c08d86b {
            get {
                return ResourceManager.GetString("ed7a177f-18dd-4c9e-859a-02906c08d86b", resourceCulture);
            }
        }
        
        internal static string ed7ae3b5_66ef_479b_a830_7ab4a35fae48 {
            get {
                return ResourceManager.GetString("ed7ae3b5-66ef-479b-a830-7ab4a35fae48", resourceCulture);
            }
        }
        
        internal static string ed7cae85_a681_4c08_9936_2fa74f80be66 {
            get {
                return ResourceManager.GetString("ed7cae85-a681-4c08-9936-2fa74f80be66", resourceCulture);
            }
        }
        
        internal static string ed7eeaa1_f562_4ac4_a7b5_6c9bf3631304 {
            get {
                return ResourceManager.GetString("ed7eeaa1-f562-4ac4-a7b5-6c9bf3631304", resourceCulture);
            }
        }
        
        internal static string ed88415b_55f1_4545_9c0c_ecce9fe8b1ce {
            get {
                return ResourceManager.GetString("ed88415b-55f1-4545-9c0c-ecce9fe8b1ce", resourceCulture);
            }
        }
        
        internal static string ed8a3dee_0179_46b9_af13_04de66490d0e {
            get {
                return ResourceManager.GetString("ed8a3dee-0179-46b9-af13-04de66490d0e", resourceCulture);
            }
        }
        
        internal static string ed9f176c_efec_461e_8d81_c76b1321020c {
            get {
                return ResourceManager.GetString("ed9f176c-efec-461e-8d81-c76b1321020c", resourceCulture);
            }
        }
        
        internal static string eda14270_b224_4649_b812_4de4c020ce08 {
            get {
                return ResourceManager.GetString("eda14270-b224-4649-b812-4de4c020ce08", resourceCulture);
            }
        }
        
        internal static string eda25839_dd77_40c6_b15c_f407ec248d43 {
            get {
                return ResourceManager.GetString("eda25839-dd77-40c6-b15c-f407ec248d43", resourceCulture);
            }
        }
        
        internal static string eda77f89_e69a_400a_a707_23e1c21f39b1 {
            get {
                return ResourceManager.GetString("eda77f89-e69a-400a-a707-23e1c21f39b1", resourceCulture);
            }
        }
        
        internal static string eda88f14_4931_489b_9061_73563616b5dc {
            get {
                return ResourceManager.GetString("eda88f14-4931-489b-9061-73563616b5dc", resourceCulture);
            }
        }
        
        internal static string edaf3605_3a29_4e81_abfa_829eb8a041dc {
            get {
                return ResourceManager.GetString("edaf3605-3a29-4e81-abfa-829eb8a041dc", resourceCulture);
            }
        }
        
        internal static string edb1fc39_61a4_433f_b918_525cbe50bf50 {
            get {
                return ResourceManager.GetString("edb1fc39-61a4-433f-b918-525cbe50bf50", resourceCulture);
            }
        }
        
        internal static string edb3db48_229f_47f6_9fa5_625bc66cca96 {
            get {
                return ResourceManager.GetString("edb3db48-229f-47f6-9fa5-625bc66cca96", resourceCulture);
            }
        }
        
        internal static string edbd763d_dc7a_4d8f_bcdd_fbc48432620a {
            get {
                return ResourceManager.GetString("edbd763d-dc7a-4d8f-bcdd-fbc48432620a", resourceCulture);
            }
        }
        
        internal static string edc0af6f_236e_430c_ad03_934586c6651a {
            get {
                return ResourceManager.GetString("edc0af6f-236e-430c-ad03-934586c6651a", resourceCulture);
            }
        }
        
        internal static string edc6d6a5_aac3_4b32_aa34_3c58f42748a6 {
            get {
                return ResourceManager.GetString("edc6d6a5-aac3-4b32-aa34-3c58f42748a6", resourceCulture);
            }
        }
        
        internal static string edcc809e_fe49_4188_b836_66f1d044380d {
            get {
                return ResourceManager.GetString("edcc809e-fe49-4188-b836-66f1d044380d", resourceCulture);
            }
        }
        
        internal static string edd9eff1_9ff2_4ce4_a84f_59e478832b2e {
            get {
                return ResourceManager.GetString("edd9eff1-9ff2-4ce4-a84f-59e478832b2e", resourceCulture);
            }
        }
        
        internal static string edde5a42_6219_4dae_b40b_329eb86580cc {
            get {
                return ResourceManager.GetString("edde5a42-6219-4dae-b40b-329eb86580cc", resourceCulture);
            }
        }
        
        internal static string ede721c8_f6a5_4469_8f2f_26e64159abbd {
            get {
                return ResourceManager.GetString("ede721c8-f6a5-4469-8f2f-26e64159abbd", resourceCulture);
            }
        }
        
        internal static string ede7e704_610b_4c58_ab1a_3fe7c7f9e74d {
            get {
                return ResourceManager.GetString("ede7e704-610b-4c58-ab1a-3fe7c7f9e74d", resourceCulture);
            }
        }
        
        internal static string edf21a90_c635_4001_858c_8b414f940411 {
            get {
                return ResourceManager.GetString("edf21a90-c635-4001-858c-8b414f940411", resourceCulture);
            }
        }
        
        internal static string edf4156b_f023_428d_bf99_6f111b4992fe {
            get {
                return ResourceManager.GetString("edf4156b-f023-428d-bf99-6f111b4992fe", resourceCulture);
            }
        }
        
        internal static string ee0c51e4_533b_423b_95f1_0aeaed42f031 {
            get {
                return ResourceManager.GetString("ee0c51e4-533b-423b-95f1-0aeaed42f031", resourceCulture);
            }
        }
        
        internal static string ee1625c1_0d33_4eb7_bb22_834c47a1862a {
            get {
                return ResourceManager.GetString("ee1625c1-0d33-4eb7-bb22-834c47a1862a", resourceCulture);
            }
        }
        
        internal static string ee16b742_3423_46d2_afa9_6278e1e215b5 {
            get {
                return ResourceManager.GetString("ee16b742-3423-46d2-afa9-6278e1e215b5", resourceCulture);
            }
        }
        
        internal static string ee1cfa21_82e0_432a_8357_6852daefbd9e {
            get {
                return ResourceManager.GetString("ee1cfa21-82e0-432a-8357-6852daefbd9e", resourceCulture);
            }
        }
        
        internal static string ee20cb2e_d1f8_4006_8396_1cda5e00a5e2 {
            get {
                return ResourceManager.GetString("ee20cb2e-d1f8-4006-8396-1cda5e00a5e2", resourceCulture);
            }
        }
        
        internal static string ee22b2a9_38bb_4483_a72c_9ff2952303f7 {
            get {
                return ResourceManager.GetString("ee22b2a9-38bb-4483-a72c-9ff2952303f7", resourceCulture);
            }
        }
        
        internal static string ee29e0db_9d17_43ba_aa94_89175e83b3bc {
            get {
                return ResourceManager.GetString("ee29e0db-9d17-43ba-aa94-89175e83b3bc", resourceCulture);
            }
        }
        
        internal static string ee2bf396_3e6c_4ff7_868d_9502867a7c75 {
            get {
                return ResourceManager.GetString("ee2bf396-3e6c-4ff7-868d-9502867a7c75", resourceCulture);
            }
        }
        
        internal static string ee33acc5_a230_4c5b_8a6a_c258a1d6e109 {
            get {
                return ResourceManager.GetString("ee33acc5-a230-4c5b-8a6a-c258a1d6e109", resourceCulture);
            }
        }
        
        internal static string ee3bc323_3a00_4d52_8ae4_ece4f67b129a {
            get {
                return ResourceManager.GetString("ee3bc323-3a00-4d52-8ae4-ece4f67b129a", resourceCulture);
            }
        }
        
        internal static string ee5033e2_71a8_473d_a307_ea3e84b1c53b {
            get {
                return ResourceManager.GetString("ee5033e2-71a8-473d-a307-ea3e84b1c53b", resourceCulture);
            }
        }
        
        internal static string ee523f0a_8787_4167_a722_fc5e648fdd45 {
            get {
                return ResourceManager.GetString("ee523f0a-8787-4167-a722-fc5e648fdd45", resourceCulture);
            }
        }
        
        internal static string ee5781d2_007e_4f5f_82c8_6db55f227223 {
            get {
                return ResourceManager.GetString("ee5781d2-007e-4f5f-82c8-6db55f227223", resourceCulture);
            }
        }
        
        internal static string ee637b72_b511_47e2_9a1e_848d37093926 {
            get {
                return ResourceManager.GetString("ee637b72-b511-47e2-9a1e-848d37093926", resourceCulture);
            }
        }
        
        internal static string ee6ba037_09ae_44d4_916d_27c7362b518e {
            get {
                return ResourceManager.GetString("ee6ba037-09ae-44d4-916d-27c7362b518e", resourceCulture);
            }
        }
        
        internal static string ee6cc19f_6869_4ef3_bd35_94ef494cd4a6 {
            get {
                return ResourceManager.GetString("ee6cc19f-6869-4ef3-bd35-94ef494cd4a6", resourceCulture);
            }
        }
        
        internal static string ee6e5084_1e1a_464e_8205_20e6645e086e {
            get {
                return ResourceManager.GetString("ee6e5084-1e1a-464e-8205-20e6645e086e", resourceCulture);
            }
        }
        
        internal static string ee6e6624_789e_4c42_8d71_61a40796a706 {
            get {
                return ResourceManager.GetString("ee6e6624-789e-4c42-8d71-61a40796a706", resourceCulture);
            }
        }
        
        internal static string ee727dcf_1663_46d4_906f_a16309ab4349 {
            get {
                return ResourceManager.GetString("ee727dcf-1663-46d4-906f-a16309ab4349", resourceCulture);
            }
        }
        
        internal static string ee7fec6d_c5e8_4214_a023_edbe0227377c {
            get {
                return ResourceManager.GetString("ee7fec6d-c5e8-4214-a023-edbe0227377c", resourceCulture);
            }
        }
        
        internal static string ee817d30_e721_4f72_bcca_58bb4ced92c3 {
            get {
                return ResourceManager.GetString("ee817d30-e721-4f72-bcca-58bb4ced92c3", resourceCulture);
            }
        }
        
        internal static string ee91c6f4_e8f9_4b66_9c05_dde72a32b4d7 {
            get {
                return ResourceManager.GetString("ee91c6f4-e8f9-4b66-9c05-dde72a32b4d7", resourceCulture);
            }
        }
        
        internal static string ee92a861_13c5_4fe8_a664_e5599ad3168d {
            get {
                return ResourceManager.GetString("ee92a861-13c5-4fe8-a664-e5599ad3168d", resourceCulture);
            }
        }
        
        internal static string ee962939_b9f4_4cc3_ae11_d22b2ce63e3f {
            get {
                return ResourceManager.GetString("ee962939-b9f4-4cc3-ae11-d22b2ce63e3f", resourceCulture);
            }
        }
        
        internal static string ee9c325f_0010_486c_b1ba_2fd68d310e0c {
            get {
                return ResourceManager.GetString("ee9c325f-0010-486c-b1ba-2fd68d310e0c", resourceCulture);
            }
        }
        
        internal static string ee9dbe85_2d91_4065_928f_7553d888f3f3 {
            get {
                return ResourceManager.GetString("ee9dbe85-2d91-4065-928f-7553d888f3f3", resourceCulture);
            }
        }
        
        internal static string eea9b738_b945_41ca_b471_d4a7560a14bf {
            get {
                return ResourceManager.GetString("eea9b738-b945-41ca-b471-d4a7560a14bf", resourceCulture);
            }
        }
        
        internal static string eeb661ed_991f_4d00_b7dd_7cb079bdb61b {
            get {
                return ResourceManager.GetString("eeb661ed-991f-4d00-b7dd-7cb079bdb61b", resourceCulture);
            }
        }
        
        internal static string eebce0ff_9e7c_4b36_80c8_8101e1005ca3 {
            get {
                return ResourceManager.GetString("eebce0ff-9e7c-4b36-80c8-8101e1005ca3", resourceCulture);
            }
        }
        
        internal static string eebe0461_5078_437e_bec1_344b632fb4e2 {
            get {
                return ResourceManager.GetString("eebe0461-5078-437e-bec1-344b632fb4e2", resourceCulture);
            }
        }
        
        internal static string eec290ce_2f0f_4dbe_a26c_ffcecfba1e19 {
            get {
                return ResourceManager.GetString("eec290ce-2f0f-4dbe-a26c-ffcecfba1e19", resourceCulture);
            }
        }
        
        internal static string eec30e5f_40a4_4f34_8750_d25bbd4aac29 {
            get {
                return ResourceManager.GetString("eec30e5f-40a4-4f34-8750-d25bbd4aac29", resourceCulture);
            }
        }
        
        internal static string eec7e149_631e_4d2d_ac70_f509052c7046 {
            get {
                return ResourceManager.GetString("eec7e149-631e-4d2d-ac70-f509052c7046", resourceCulture);
            }
        }
        
        internal static string eecf6d65_7355_44da_8b20_c3cdf48cce35 {
            get {
                return ResourceManager.GetString("eecf6d65-7355-44da-8b20-c3cdf48cce35", resourceCulture);
            }
        }
        
        internal static string eed56b64_2f5c_4f11_8b23_d94c1697cc8b {
            get {
                return ResourceManager.GetString("eed56b64-2f5c-4f11-8b23-d94c1697cc8b", resourceCulture);
            }
        }
        
        internal static string eed9a968_a798_4a25_9e8e_9badd459e7d9 {
            get {
                return ResourceManager.GetString("eed9a968-a798-4a25-9e8e-9badd459e7d9", resourceCulture);
            }
        }
        
        internal static string eef3655e_88b5_470a_95ec_2ea712e52784 {
            get {
                return ResourceManager.GetString("eef3655e-88b5-470a-95ec-2ea712e52784", resourceCulture);
            }
        }
        
        internal static string eef3fbb0_d1ef_4025_aca4_85d4239370b7 {
            get {
                return ResourceManager.GetString("eef3fbb0-d1ef-4025-aca4-85d4239370b7", resourceCulture);
            }
        }
        
        internal static string eef480d3_26da_43d8_8307_f98948bc377f {
            get {
                return ResourceManager.GetString("eef480d3-26da-43d8-8307-f98948bc377f", resourceCulture);
            }
        }
        
        internal static string ef00e85d_4889_46da_84bb_1f22488b6f33 {
            get {
                return ResourceManager.GetString("ef00e85d-4889-46da-84bb-1f22488b6f33", resourceCulture);
            }
        }
        
        internal static string ef0afb90_b21e_4bf0_bdda_c23cd9da6947 {
            get {
                return ResourceManager.GetString("ef0afb90-b21e-4bf0-bdda-c23cd9da6947", resourceCulture);
            }
        }
        
        internal static string ef0cb347_9d2f_4cd4_b30c_68b8dcfdcc2b {
            get {
                return ResourceManager.GetString("ef0cb347-9d2f-4cd4-b30c-68b8dcfdcc2b", resourceCulture);
            }
        }
        
        internal static string ef30e5f2_a4a6_486e_8c23_a0dd6ccd25ae {
            get {
                return ResourceManager.GetString("ef30e5f2-a4a6-486e-8c23-a0dd6ccd25ae", resourceCulture);
            }
        }
        
        internal static string ef346a5e_0bb4_44b1_a545_c4b65788c814 {
            get {
                return ResourceManager.GetString("ef346a5e-0bb4-44b1-a545-c4b65788c814", resourceCulture);
            }
        }
        
        internal static string ef3d32ca_7464_4820_aa49_6ec981b0c031 {
            get {
                return ResourceManager.GetString("ef3d32ca-7464-4820-aa49-6ec981b0c031", resourceCulture);
            }
        }
        
        internal static string ef3e15b7_3728_4d11_abf0_901999ddc612 {
            get {
                return ResourceManager.GetString("ef3e15b7-3728-4d11-abf0-901999ddc612", resourceCulture);
            }
        }
        
        internal static string ef4237f3_6aca_47fb_b6bf_ac1ea6989064 {
            get {
                return ResourceManager.GetString("ef4237f3-6aca-47fb-b6bf-ac1ea6989064", resourceCulture);
            }
        }
        
        internal static string ef4706c7_5e4e_408b_87ae_cd83b95c8002 {
            get {
                return ResourceManager.GetString("ef4706c7-5e4e-408b-87ae-cd83b95c8002", resourceCulture);
            }
        }
        
        internal static string ef4b9491_838d_4b2a_b690_feed9f1220b5 {
            get {
                return ResourceManager.GetString("ef4b9491-838d-4b2a-b690-feed9f1220b5", resourceCulture);
            }
        }
        
        internal static string ef4e5cad_a524_4beb_8406_642c49ccd148 {
            get {
                return ResourceManager.GetString("ef4e5cad-a524-4beb-8406-642c49ccd148", resourceCulture);
            }
        }
        
        internal static string ef5735cb_7a34_4a54_8fdd_b862228b81e1 {
            get {
                return ResourceManager.GetString("ef5735cb-7a34-4a54-8fdd-b862228b81e1", resourceCulture);
            }
        }
        
        internal static string ef6795da_3606_4ca0_8c94_d0b9389a8e47 {
            get {
                return ResourceManager.GetString("ef6795da-3606-4ca0-8c94-d0b9389a8e47", resourceCulture);
            }
        }
        
        internal static string ef6a4519_bfbc_458d_939c_98acff0ab3ef {
            get {
                return ResourceManager.GetString("ef6a4519-bfbc-458d-939c-98acff0ab3ef", resourceCulture);
            }
        }
        
        internal static string ef6af680_b2d1_4d25_8e7d_4560d62964cc {
            get {
                return ResourceManager.GetString("ef6af680-b2d1-4d25-8e7d-4560d62964cc", resourceCulture);
            }
        }
        
        internal static string ef7a7319_2e2b_4631_b1d2_7be5d0695792 {
            get {
                return ResourceManager.GetString("ef7a7319-2e2b-4631-b1d2-7be5d0695792", resourceCulture);
            }
        }
        
        internal static string ef7f18ba_166d_49c6_98b7_7a363a2c851e {
            get {
                return ResourceManager.GetString("ef7f18ba-166d-49c6-98b7-7a363a2c851e", resourceCulture);
            }
        }
        
        internal static string ef850517_69f1_42a5_9a9f_0776b9851142 {
            get {
                return ResourceManager.GetString("ef850517-69f1-42a5-9a9f-0776b9851142", resourceCulture);
            }
        }
        
        internal static string ef8c6d42_af14_4fb3_83a4_533d8ebe6704 {
            get {
                return ResourceManager.GetString("ef8c6d42-af14-4fb3-83a4-533d8ebe6704", resourceCulture);
            }
        }
        
        internal static string ef947b4b_f367_43a8_9f60_b1d178bbe2a5 {
            get {
                return ResourceManager.GetString("ef947b4b-f367-43a8-9f60-b1d178bbe2a5", resourceCulture);
            }
        }
        
        internal static string efa88249_7a63_4b84_b23a_c3abe1509334 {
            get {
                return ResourceManager.GetString("efa88249-7a63-4b84-b23a-c3abe1509334", resourceCulture);
            }
        }
        
        internal static string efb73688_276f_4c63_b414_4728f2f6db1e {
            get {
                return ResourceManager.GetString("efb73688-276f-4c63-b414-4728f2f6db1e", resourceCulture);
            }
        }
        
        internal static string efb91873_cbc6_4a5e_8f4f_859fac2d9a3f {
            get {
                return ResourceManager.GetString("efb91873-cbc6-4a5e-8f4f-859fac2d9a3f", resourceCulture);
            }
        }
        
        internal static string efb9fed9_12e3_474a_9ba6_e4638e99bc52 {
            get {
                return ResourceManager.GetString("efb9fed9-12e3-474a-9ba6-e4638e99bc52", resourceCulture);
            }
        }
        
        internal static string efbf39af_2ee6_4115_9cd3_f00537b32048 {
            get {
                return ResourceManager.GetString("efbf39af-2ee6-4115-9cd3-f00537b32048", resourceCulture);
            }
        }
        
        internal static string efc3a59c_4f84_4d33_92eb_412efac9007c {
            get {
                return ResourceManager.GetString("efc3a59c-4f84-4d33-92eb-412efac9007c", resourceCulture);
            }
        }
        
        internal static string efc43017_dcbc_40d9_9b5f_985f0e627488 {
            get {
                return ResourceManager.GetString("efc43017-dcbc-40d9-9b5f-985f0e627488", resourceCulture);
            }
        }
        
        internal static string efc573b6_0ade_407a_bca2_b3fc4777bb98 {
            get {
                return ResourceManager.GetString("efc573b6-0ade-407a-bca2-b3fc4777bb98", resourceCulture);
            }
        }
        
        internal static string efcea4b3_813b_4993_8703_297821c15e14 {
            get {
                return ResourceManager.GetString("efcea4b3-813b-4993-8703-297821c15e14", resourceCulture);
            }
        }
        
        internal static string efcf110d_cbd7_43fa_95cd_bff3b020a6ba {
            get {
                return ResourceManager.GetString("efcf110d-cbd7-43fa-95cd-bff3b020a6ba", resourceCulture);
            }
        }
        
        internal static string efcf6d7c_64ab_420b_abc2_2966e8ec2107 {
            get {
                return ResourceManager.GetString("efcf6d7c-64ab-420b-abc2-2966e8ec2107", resourceCulture);
            }
        }
        
        internal static string efd0e7a5_4c49_4dd6_b3d2_a7a4d61afd82 {
            get {
                return ResourceManager.GetString("efd0e7a5-4c49-4dd6-b3d2-a7a4d61afd82", resourceCulture);
            }
        }
        
        internal static string efd5eee2_9a66_4d98_b8b6_e9bb77f7903b {
            get {
                return ResourceManager.GetString("efd5eee2-9a66-4d98-b8b6-e9bb77f7903b", resourceCulture);
            }
        }
        
        internal static string efd95761_8928_4249_9e4b_e7fec354eb39 {
            get {
                return ResourceManager.GetString("efd95761-8928-4249-9e4b-e7fec354eb39", resourceCulture);
            }
        }
        
        internal static string efd9c675_8460_4b73_87d5_a4a1d693d4c9 {
            get {
                return ResourceManager.GetString("efd9c675-8460-4b73-87d5-a4a1d693d4c9", resourceCulture);
            }
        }
        
        internal static string efe71a98_271a_47e4_abfb_208c08e60ad9 {
            get {
                return ResourceManager.GetString("efe71a98-271a-47e4-abfb-208c08e60ad9", resourceCulture);
            }
        }
        
        internal static string efef32f7_af6a_4f57_b5e4_bbaeae399400 {
            get {
                return ResourceManager.GetString("efef32f7-af6a-4f57-b5e4-bbaeae399400", resourceCulture);
            }
        }
        
        internal static string eff2f9aa_5844_49f3_9212_501ecf086e71 {
            get {
                return ResourceManager.GetString("eff2f9aa-5844-49f3-9212-501ecf086e71", resourceCulture);
            }
        }
        
        internal static string eff31f5f_cfdd_4c98_8eae_f295f6c47b86 {
            get {
                return ResourceManager.GetString("eff31f5f-cfdd-4c98-8eae-f295f6c47b86", resourceCulture);
            }
        }
        
        internal static string eff895b5_4f04_4cf6_841b_118d0653d6bb {
            get {
                return ResourceManager.GetString("eff895b5-4f04-4cf6-841b-118d0653d6bb", resourceCulture);
            }
        }
        
        internal static string f00d32ca_0d47_4082_819f_ca522eac985e {
            get {
                return ResourceManager.GetString("f00d32ca-0d47-4082-819f-ca522eac985e", resourceCulture);
            }
        }
        
        internal static string f012fd9d_3c90_4203_9b7f_2a0831cedf81 {
            get {
                return ResourceManager.GetString("f012fd9d-3c90-4203-9b7f-2a0831cedf81", resourceCulture);
            }
        }
        
        internal static string f021f427_be3b_491b_a108_2818b53745d6 {
            get {
                return ResourceManager.GetString("f021f427-be3b-491b-a108-2818b53745d6", resourceCulture);
            }
        }
        
        internal static string f02f674e_933d_4947_95d5_64e962677903 {
            get {
                return ResourceManager.GetString("f02f674e-933d-4947-95d5-64e962677903", resourceCulture);
            }
        }
        
        internal static string f035720a_4fa6_4879_ab2d_1ac10dd97d2c {
            get {
                return ResourceManager.GetString("f035720a-4fa6-4879-ab2d-1ac10dd97d2c", resourceCulture);
            }
        }
        
        internal static string f0381eae_0dca_4103_890f_4da060e6b732 {
            get {
                return ResourceManager.GetString("f0381eae-0dca-4103-890f-4da060e6b732", resourceCulture);
            }
        }
        
        internal static string f03887b3_9f98_4c32_b0ec_8efcb9cf6c12 {
            get {
                return ResourceManager.GetString("f03887b3-9f98-4c32-b0ec-8efcb9cf6c12", resourceCulture);
            }
        }
        
        internal static string f0395cec_15af_4fec_ad1a_db43ae0f5f1f {
            get {
                return ResourceManager.GetString("f0395cec-15af-4fec-ad1a-db43ae0f5f1f", resourceCulture);
            }
        }
        
        internal static string f03bb02d_3c54_4631_bf98_8e7ec2bb9c38 {
            get {
                return ResourceManager.GetString("f03bb02d-3c54-4631-bf98-8e7ec2bb9c38", resourceCulture);
            }
        }
        
        internal static string f04c97de_860e_4c0b_b575_846690e2fea8 {
            get {
                return ResourceManager.GetString("f04c97de-860e-4c0b-b575-846690e2fea8", resourceCulture);
            }
        }
        
        internal static string f058355d_2cb8_4968_99ab_2baa771577ec {
            get {
                return ResourceManager.GetString("f058355d-2cb8-4968-99ab-2baa771577ec", resourceCulture);
            }
        }
        
        internal static string f0586eae_247b_467b_a825_c08068b8d3f8 {
            get {
                return ResourceManager.GetString("f0586eae-247b-467b-a825-c08068b8d3f8", resourceCulture);
            }
        }
        
        internal static string f05dabbb_05d4_41ff_8812_99af98b89c22 {
            get {
                return ResourceManager.GetString("f05dabbb-05d4-41ff-8812-99af98b89c22", resourceCulture);
            }
        }
        
        internal static string f06af284_ad9f_4a6e_8725_2dd0fbb2ec58 {
            get {
                return ResourceManager.GetString("f06af284-ad9f-4a6e-8725-2dd0fbb2ec58", resourceCulture);
            }
        }
        
        internal static string f06ddfe1_81c6_41ae_b76d_945b0c179481 {
            get {
                return ResourceManager.GetString("f06ddfe1-81c6-41ae-b76d-945b0c179481", resourceCulture);
            }
        }
        
        internal static string f06e9272_4fba_4739_9612_2a1cd7eb158d {
            get {
                return ResourceManager.GetString("f06e9272-4fba-4739-9612-2a1cd7eb158d", resourceCulture);
            }
        }
        
        internal static string f06fe154_c7bf_4db7_b13a_302a69643604 {
            get {
                return ResourceManager.GetString("f06fe154-c7bf-4db7-b13a-302a69643604", resourceCulture);
            }
        }
        
        internal static string f089bdc5_8050_4623_9bb0_c5ed2014281a {
            get {
                return ResourceManager.GetString("f089bdc5-8050-4623-9bb0-c5ed2014281a", resourceCulture);
            }
        }
        
        internal static string f08c17e6_ffbe_4be9_9133_67f042afb98e {
            get {
                return ResourceManager.GetString("f08c17e6-ffbe-4be9-9133-67f042afb98e", resourceCulture);
            }
        }
        
        internal static string f08c7795_1450_4bd5_b7d3_d2470894356a {
            get {
                return ResourceManager.GetString("f08c7795-1450-4bd5-b7d3-d2470894356a", resourceCulture);
            }
        }
        
        internal static string f091dabe_e4b0_4ccc_832f_9f46fcd3fa22 {
            get {
                return ResourceManager.GetString("f091dabe-e4b0-4ccc-832f-9f46fcd3fa22", resourceCulture);
            }
        }
        
        internal static string f092ff96_34f6_44a8_8639_6e369d7754dd {
            get {
                return ResourceManager.GetString("f092ff96-34f6-44a8-8639-6e369d7754dd", resourceCulture);
            }
        }
        
        internal static string f0950bf7_abb3_42bc_b240_de97e6d69846 {
            get {
                return ResourceManager.GetString("f0950bf7-abb3-42bc-b240-de97e6d69846", resourceCulture);
            }
        }
        
        internal static string f095cd4e_4245_4aec_b4bf_85c51c991667 {
            get {
                return ResourceManager.GetString("f095cd4e-4245-4aec-b4bf-85c51c991667", resourceCulture);
            }
        }
        
        internal static string f097412d_febf_4a7e_b01b_2d126d293f4c {
            get {
                return ResourceManager.GetString("f097412d-febf-4a7e-b01b-2d126d293f4c", resourceCulture);
            }
        }
        
        internal static string f09a241f_9231_40ee_a3b7_b8997fb22b3d {
            get {
                return ResourceManager.GetString("f09a241f-9231-40ee-a3b7-b8997fb22b3d", resourceCulture);
            }
        }
        
        internal static string f09bcfc7_c212_48d0_93ef_64ef4aa55cb3 {
            get {
                return ResourceManager.GetString("f09bcfc7-c212-48d0-93ef-64ef4aa55cb3", resourceCulture);
            }
        }
        
        internal static string f0afa58e_b65c_4b25_b075_d9a8e3a6d57b {
            get {
                return ResourceManager.GetString("f0afa58e-b65c-4b25-b075-d9a8e3a6d57b", resourceCulture);
            }
        }
        
        internal static string f0b6ec75_a63c_4c3a_8204_c7a10cdce43f {
            get {
                return ResourceManager.GetString("f0b6ec75-a63c-4c3a-8204-c7a10cdce43f", resourceCulture);
            }
        }
        
        internal static string f0bfc9e2_238b_4c63_a235_ce2873ec7369 {
            get {
                return ResourceManager.GetString("f0bfc9e2-238b-4c63-a235-ce2873ec7369", resourceCulture);
            }
        }
        
        internal static string f0c2502f_8ca8_492f_a42b_619b4bb375c3 {
            get {
                return ResourceManager.GetString("f0c2502f-8ca8-492f-a42b-619b4bb375c3", resourceCulture);
            }
        }
        
        internal static string f0d32303_021b_4f39_92aa_920843c6b4f9 {
            get {
                return ResourceManager.GetString("f0d32303-021b-4f39-92aa-920843c6b4f9", resourceCulture);
            }
        }
        
        internal static string f0d48b95_6770_47b8_a096_107914296c7c {
            get {
                return ResourceManager.GetString("f0d48b95-6770-47b8-a096-107914296c7c", resourceCulture);
            }
        }
        
        internal static string f0d95eb5_8a8f_479e_bbd8_157ee73c8716 {
            get {
                return ResourceManager.GetString("f0d95eb5-8a8f-479e-bbd8-157ee73c8716", resourceCulture);
            }
        }
        
        internal static string f0de1716_f18f_47a5_94ae_136759584cad {
            get {
                return ResourceManager.GetString("f0de1716-f18f-47a5-94ae-136759584cad", resourceCulture);
            }
        }
    }
}
