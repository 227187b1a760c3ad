#pragma warning disable 1591

namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _16be9921_67f3_463a_ac04_5e9614399cda {
            get {
                return ResourceManager.GetString("16be9921-67f3-463a-ac04-5e9614399cda", resourceCulture);
            }
        }
        
        internal static string _16d1bfb5_d8c9_4399_ab1b_390575065046 {
            get {
                return ResourceManager.GetString("16d1bfb5-d8c9-4399-ab1b-390575065046", resourceCulture);
            }
        }
        
        internal static string _16d755c1_b640_4367_8d62_315ae610d9f3 {
            get {
                return ResourceManager.GetString("16d755c1-b640-4367-8d62-315ae610d9f3", resourceCulture);
            }
        }
        
        internal static string _16d836f8_df62_47a5_b1d7_6e14285446a9 {
            get {
                return ResourceManager.GetString("16d836f8-df62-47a5-b1d7-6e14285446a9", resourceCulture);
            }
        }
        
        internal static string _16d9ae0a_2a3f_476d_b2c7_7299ade98239 {
            get {
                return ResourceManager.GetString("16d9ae0a-2a3f-476d-b2c7-7299ade98239", resourceCulture);
            }
        }
        
        internal static string _16ddf7c6_fbf6_4791_ad8b_cdeb9b9eeeb6 {
            get {
                return ResourceManager.GetString("16ddf7c6-fbf6-4791-ad8b-cdeb9b9eeeb6", resourceCulture);
            }
        }
        
        internal static string _16de76d9_16af_4ff1_9494_a81d09300b7e {
            get {
                return ResourceManager.GetString("16de76d9-16af-4ff1-9494-a81d09300b7e", resourceCulture);
            }
        }
        
        internal static string _16e8084d_f586_4f46_af7d_a9dfeb2c1680 {
            get {
                return ResourceManager.GetString("16e8084d-f586-4f46-af7d-a9dfeb2c1680", resourceCulture);
            }
        }
        
        internal static string _16ecdc6e_1d1c_4c93_96e4_b9d3d9821760 {
            get {
                return ResourceManager.GetString("16ecdc6e-1d1c-4c93-96e4-b9d3d9821760", resourceCulture);
            }
        }
        
        internal static string _16ef2435_632a_4224_b1a3_2dd9d5fc8ad7 {
            get {
                return ResourceManager.GetString("16ef2435-632a-4224-b1a3-2dd9d5fc8ad7", resourceCulture);
            }
        }
        
        internal static string _16f1450b_4b16_4818_8e5c_e61dbf2abc61 {
            get {
                return ResourceManager.GetString("16f1450b-4b16-4818-8e5c-e61dbf2abc61", resourceCulture);
            }
        }
        
        internal static string _16f7a358_0af8_43d9_9dcc_2984b6336bd6 {
            get {
                return ResourceManager.GetString("16f7a358-0af8-43d9-9dcc-2984b6336bd6", resourceCulture);
            }
        }
        
        internal static string _16fefdf5_1edb_4d24_bf7b_d7a6e3f37e1e {
            get {
                return ResourceManager.GetString("16fefdf5-1edb-4d24-bf7b-d7a6e3f37e1e", resourceCulture);
            }
        }
        
        internal static string _17043934_0b1a_46bd_b098_bc40cb5f4097 {
            get {
                return ResourceManager.GetString("17043934-0b1a-46bd-b098-bc40cb5f4097", resourceCulture);
            }
        }
        
        internal static string _170c19b2_c3ad_4fd1_a0b4_ef1808865ee0 {
            get {
                return ResourceManager.GetString("170c19b2-c3ad-4fd1-a0b4-ef1808865ee0", resourceCulture);
            }
        }
        
        internal static string _1710b2b4_c602_4891_a422_44c8039eb252 {
            get {
                return ResourceManager.GetString("1710b2b4-c602-4891-a422-44c8039eb252", resourceCulture);
            }
        }
        
        internal static string _171db917_f6d6_4f2a_a019_79f584a0906d {
            get {
                return ResourceManager.GetString("171db917-f6d6-4f2a-a019-79f584a0906d", resourceCulture);
            }
        }
        
        internal static string _1727fbe7_af24_404c_8ac9_abd03f03d446 {
            get {
                return ResourceManager.GetString("1727fbe7-af24-404c-8ac9-abd03f03d446", resourceCulture);
            }
        }
        
        internal static string _172e082f_eaf5_424a_b4a1_c9a3e31ef054 {
            get {
                return ResourceManager.GetString("172e082f-eaf5-424a-b4a1-c9a3e31ef054", resourceCulture);
            }
        }
        
        internal static string _17310aee_ef39_4786_9225_61536154d687 {
            get {
                return ResourceManager.GetString("17310aee-ef39-4786-9225-61536154d687", resourceCulture);
            }
        }
        
        internal static string _173246fe_ae9d_4834_a759_20fb0e6c8d9c {
            get {
                return ResourceManager.GetString("173246fe-ae9d-4834-a759-20fb0e6c8d9c", resourceCulture);
            }
        }
        
        internal static string _17335d11_b3e2_46e9_965f_16c446fa2897 {
            get {
                return ResourceManager.GetString("17335d11-b3e2-46e9-965f-16c446fa2897", resourceCulture);
            }
        }
        
        internal static string _17384566_532f_4c48_a18f_496d3fcb4ba3 {
            get {
                return ResourceManager.GetString("17384566-532f-4c48-a18f-496d3fcb4ba3", resourceCulture);
            }
        }
        
        internal static string _17495fb1_987f_4f5e_bea5_5430c85ed16b {
            get {
                return ResourceManager.GetString("17495fb1-987f-4f5e-bea5-5430c85ed16b", resourceCulture);
            }
        }
        
        internal static string _1756dd30_8e7f_4c57_87ad_97c74b2420e7 {
            get {
                return ResourceManager.GetString("1756dd30-8e7f-4c57-87ad-97c74b2420e7", resourceCulture);
            }
        }
        
        internal static string _175fefd0_863c_43fd_9f25_0a95e04e5e58 {
            get {
                return ResourceManager.GetString("175fefd0-863c-43fd-9f25-0a95e04e5e58", resourceCulture);
            }
        }
        
        internal static string _176ab6d3_3894_4f2e_9715_a9b98bd1d81d {
            get {
                return ResourceManager.GetString("176ab6d3-3894-4f2e-9715-a9b98bd1d81d", resourceCulture);
            }
        }
        
        internal static string _177c4f4f_6656_4176_91f6_da1303f3c700 {
            get {
                return ResourceManager.GetString("177c4f4f-6656-4176-91f6-da1303f3c700", resourceCulture);
            }
        }
        
        internal static string _177d1356_9bae_40f3_b606_2a16b6f52621 {
            get {
                return ResourceManager.GetString("177d1356-9bae-40f3-b606-2a16b6f52621", resourceCulture);
            }
        }
        
        internal static string _177d5fd6_e6ec_4592_ab85_40043267147a {
            get {
                return ResourceManager.GetString("177d5fd6-e6ec-4592-ab85-40043267147a", resourceCulture);
            }
        }
        
        internal static string _177f9a13_04c7_4e96_864c_eb002d3815cb {
            get {
                return ResourceManager.GetString("177f9a13-04c7-4e96-864c-eb002d3815cb", resourceCulture);
            }
        }
        
        internal static string _17837502_407c_4add_bba0_f5f0ebd4e447 {
            get {
                return ResourceManager.GetString("17837502-407c-4add-bba0-f5f0ebd4e447", resourceCulture);
            }
        }
        
        internal static string _178af041_deda_472b_a82c_1c8411a1c0b0 {
            get {
                return ResourceManager.GetString("178af041-deda-472b-a82c-1c8411a1c0b0", resourceCulture);
            }
        }
        
        internal static string _17929c32_df8b_4f9f_a2ba_830d72f97d85 {
            get {
                return ResourceManager.GetString("17929c32-df8b-4f9f-a2ba-830d72f97d85", resourceCulture);
            }
        }
        
        internal static string _179bab12_eb97_46e4_b8db_f15e396e20fa {
            get {
                return ResourceManager.GetString("179bab12-eb97-46e4-b8db-f15e396e20fa", resourceCulture);
            }
        }
        
        internal static string _179d0f84_40fc_460f_9e11_b61cb5b26dfa {
            get {
                return ResourceManager.GetString("179d0f84-40fc-460f-9e11-b61cb5b26dfa", resourceCulture);
            }
        }
        
        internal static string _179e8338_0051_4a11_aae6_c4c37b655119 {
            get {
                return ResourceManager.GetString("179e8338-0051-4a11-aae6-c4c37b655119", resourceCulture);
            }
        }
        
        internal static string _179f451c_54b9_43c4_85dd_7e79a5908024 {
            get {
                return ResourceManager.GetString("179f451c-54b9-43c4-85dd-7e79a5908024", resourceCulture);
            }
        }
        
        internal static string _17a2062d_c7e4_444a_b8b5_f82588946e94 {
            get {
                return ResourceManager.GetString("17a2062d-c7e4-444a-b8b5-f82588946e94", resourceCulture);
            }
        }
        
        internal static string _17a3c030_ca76_42f9_a4ca_2bbe0d73df07 {
            get {
                return ResourceManager.GetString("17a3c030-ca76-42f9-a4ca-2bbe0d73df07", resourceCulture);
            }
        }
        
        internal static string _17a4cdaf_b74f_438a_9d81_3a57ab14b479 {
            get {
                return ResourceManager.GetString("17a4cdaf-b74f-438a-9d81-3a57ab14b479", resourceCulture);
            }
        }
        
        internal static string _17a7c748_8c84_487c_9e4e_54fa342beef7 {
            get {
                return ResourceManager.GetString("17a7c748-8c84-487c-9e4e-54fa342beef7", resourceCulture);
            }
        }
        
        internal static string _17afd50b_c75c_47da_8ad9_3696c9b3ab73 {
            get {
                return ResourceManager.GetString("17afd50b-c75c-47da-8ad9-3696c9b3ab73", resourceCulture);
            }
        }
        
        internal static string _17b39b21_4b76_4947_bbf3_c65d17d618d8 {
            get {
                return ResourceManager.GetString("17b39b21-4b76-4947-bbf3-c65d17d618d8", resourceCulture);
            }
        }
        
        internal static string _17b481b8_b270_40f9_89ac_534926a89d3e {
            get {
                return ResourceManager.GetString("17b481b8-b270-40f9-89ac-534926a89d3e", resourceCulture);
            }
        }
        
        internal static string _17b5fe8e_a341_462a_96a4_d5ba80e11636 {
            get {
                return ResourceManager.GetString("17b5fe8e-a341-462a-96a4-d5ba80e11636", resourceCulture);
            }
        }
        
        internal static string _17b6796b_d72a_430e_be59_4cf855447f90 {
            get {
                return ResourceManager.GetString("17b6796b-d72a-430e-be59-4cf855447f90", resourceCulture);
            }
        }
        
        internal static string _17c51fc2_0cb5_43d3_a234_af1362abcdbe {
            get {
                return ResourceManager.GetString("17c51fc2-0cb5-43d3-a234-af1362abcdbe", resourceCulture);
            }
        }
        
        internal static string _17c8605b_7308_4db6_b046_95c7d4fdaf6e {
            get {
                return ResourceManager.GetString("17c8605b-7308-4db6-b046-95c7d4fdaf6e", resourceCulture);
            }
        }
        
        internal static string _17d72cb5_d80e_4f41_bab9_c4825c0ed464 {
            get {
                return ResourceManager.GetString("17d72cb5-d80e-4f41-bab9-c4825c0ed464", resourceCulture);
            }
        }
        
        internal static string _17db1739_6f8f_4fcd_b8a0_406b2ceb9e33 {
            get {
                return ResourceManager.GetString("17db1739-6f8f-4fcd-b8a0-406b2ceb9e33", resourceCulture);
            }
        }
        
        internal static string _17dde0b3_aa41_45c6_bb75_4c76ebf9c368 {
            get {
                return ResourceManager.GetString("17dde0b3-aa41-45c6-bb75-4c76ebf9c368", resourceCulture);
            }
        }
        
        internal static string _17e596fc_4eb6_4be4_a0ba_ca2b818c6085 {
            get {
                return ResourceManager.GetString("17e596fc-4eb6-4be4-a0ba-ca2b818c6085", resourceCulture);
            }
        }
        
        internal static string _17edb9e6_3b40_421f_96e6_a2f7c7c8a15d {
            get {
                return ResourceManager.GetString("17edb9e6-3b40-421f-96e6-a2f7c7c8a15d", resourceCulture);
            }
        }
        
        internal static string _17f9dee8_ebf7_4c60_a9ce_c6535a2f109d {
            get {
                return ResourceManager.GetString("17f9dee8-ebf7-4c60-a9ce-c6535a2f109d", resourceCulture);
            }
        }
        
        internal static string _17fa9faa_3793_44ef_8813_b81d690a6d38 {
            get {
                return ResourceManager.GetString("17fa9faa-3793-44ef-8813-b81d690a6d38", resourceCulture);
            }
        }
        
        internal static string _17fd5928_72e1_49eb_a6fd_d43266b0a72a {
            get {
                return ResourceManager.GetString("17fd5928-72e1-49eb-a6fd-d43266b0a72a", resourceCulture);
            }
        }
        
        internal static string _180fd539_ef22_40fa_8146_9f63f423855e {
            get {
                return ResourceManager.GetString("180fd539-ef22-40fa-8146-9f63f423855e", resourceCulture);
            }
        }
        
        internal static string _1813c70a_e7f6_473b_a7dd_43eb26c653fc {
            get {
                return ResourceManager.GetString("1813c70a-e7f6-473b-a7dd-43eb26c653fc", resourceCulture);
            }
        }
        
        internal static string _1816f6b7_4b35_4cc3_bcc5_7a9842bb8ff4 {
            get {
                return ResourceManager.GetString("1816f6b7-4b35-4cc3-bcc5-7a9842bb8ff4", resourceCulture);
            }
        }
        
        internal static string _181c6f72_2e8f_49af_ad9f_fe2b080c88be {
            get {
                return ResourceManager.GetString("181c6f72-2e8f-49af-ad9f-fe2b080c88be", resourceCulture);
            }
        }
        
        internal static string _181c865e_207f_4faf_b0a3_89e89be2362f {
            get {
                return ResourceManager.GetString("181c865e-207f-4faf-b0a3-89e89be2362f", resourceCulture);
            }
        }
        
        internal static string _181d8fcc_7dd3_4201_9a50_053b60e5b0ab {
            get {
                return ResourceManager.GetString("181d8fcc-7dd3-4201-9a50-053b60e5b0ab", resourceCulture);
            }
        }
        
        internal static string _182bb07a_431b_4619_9242_703ed320ab59 {
            get {
                return ResourceManager.GetString("182bb07a-431b-4619-9242-703ed320ab59", resourceCulture);
            }
        }
        
        internal static string _183a7847_081f_4ea1_bb42_558e2ef564b8 {
            get {
                return ResourceManager.GetString("183a7847-081f-4ea1-bb42-558e2ef564b8", resourceCulture);
            }
        }
        
        internal static string _183f53e2_a3a1_424c_8fee_790d129a2d0b {
            get {
                return ResourceManager.GetString("183f53e2-a3a1-424c-8fee-790d129a2d0b", resourceCulture);
            }
        }
        
        internal static string _1841e6ac_72bc_4481_88f4_c75f54f3fe46 {
            get {
                return ResourceManager.GetString("1841e6ac-72bc-4481-88f4-c75f54f3fe46", resourceCulture);
            }
        }
        
        internal static string _18450e0b_de95_4471_947a_f132b5bddfae {
            get {
                return ResourceManager.GetString("18450e0b-de95-4471-947a-f132b5bddfae", resourceCulture);
            }
        }
        
        internal static string _184561fb_7a72_4cce_86b8_1d6881a4b8ae {
            get {
                return ResourceManager.GetString("184561fb-7a72-4cce-86b8-1d6881a4b8ae", resourceCulture);
            }
        }
        
        internal static string _1848c22a_7d1d_45a8_a968_f2af6befe72f {
            get {
                return ResourceManager.GetString("1848c22a-7d1d-45a8-a968-f2af6befe72f", resourceCulture);
            }
        }
        
        internal static string _184d3d94_0496_4bc0_8a59_783211eb6727 {
            get {
                return ResourceManager.GetString("184d3d94-0496-4bc0-8a59-783211eb6727", resourceCulture);
            }
        }
        
        internal static string _18552a71_b501_47cf_bde1_1b00ffcba848 {
            get {
                return ResourceManager.GetString("18552a71-b501-47cf-bde1-1b00ffcba848", resourceCulture);
            }
        }
        
        internal static string _1861c66d_88bd_48ec_9759_d0862ebd955c {
            get {
                return ResourceManager.GetString("1861c66d-88bd-48ec-9759-d0862ebd955c", resourceCulture);
            }
        }
        
        internal static string _186ea4d4_4fd2_4973_8a67_2bb95c80d1eb {
            get {
                return ResourceManager.GetString("186ea4d4-4fd2-4973-8a67-2bb95c80d1eb", resourceCulture);
            }
        }
        
        internal static string _186edff6_aae6_4a15_b18f_6d60a70d5341 {
            get {
                return ResourceManager.GetString("186edff6-aae6-4a15-b18f-6d60a70d5341", resourceCulture);
            }
        }
        
        internal static string _188008d0_0dce_4fd3_adbb_ee672471036c {
            get {
                return ResourceManager.GetString("188008d0-0dce-4fd3-adbb-ee672471036c", resourceCulture);
            }
        }
        
        internal static string _18801109_17ee_4c2d_956b_19180bd3b3dc {
            get {
                return ResourceManager.GetString("18801109-17ee-4c2d-956b-19180bd3b3dc", resourceCulture);
            }
        }
        
        internal static string _188601bb_2225_4c3f_814b_15600a8c52ee {
            get {
                return ResourceManager.GetString("188601bb-2225-4c3f-814b-15600a8c52ee", resourceCulture);
            }
        }
        
        internal static string _18874875_ae36_4991_9776_58650fbf0dec {
            get {
                return ResourceManager.GetString("18874875-ae36-4991-9776-58650fbf0dec", resourceCulture);
            }
        }
        
        internal static string _1887a4ef_692a_416d_8a6b_db9a0c6e4fc3 {
            get {
                return ResourceManager.GetString("1887a4ef-692a-416d-8a6b-db9a0c6e4fc3", resourceCulture);
            }
        }
        
        internal static string _188d9f3d_7227_4de9_ab8e_651ac3a196ca {
            get {
                return ResourceManager.GetString("188d9f3d-7227-4de9-ab8e-651ac3a196ca", resourceCulture);
            }
        }
        
        internal static string _18913c3c_01b8_4c7b_bda3_dc25c58bcde4 {
            get {
                return ResourceManager.GetString("18913c3c-01b8-4c7b-bda3-dc25c58bcde4", resourceCulture);
            }
        }
        
        internal static string _189291d6_b1dd_46a9_889b_b85c35572450 {
            get {
                return ResourceManager.GetString("189291d6-b1dd-46a9-889b-b85c35572450", resourceCulture);
            }
        }
        
        internal static string _189b04d3_f447_4f1d_8ce3_027ff4fca68b {
            get {
                return ResourceManager.GetString("189b04d3-f447-4f1d-8ce3-027ff4fca68b", resourceCulture);
            }
        }
        
        internal static string _18a0d55e_9be4_4869_8bc6_9a347523a735 {
            get {
                return ResourceManager.GetString("18a0d55e-9be4-4869-8bc6-9a347523a735", resourceCulture);
            }
        }
        
        internal static string _18a4986e_bb3d_4ee9_be9f_e52913baf7c4 {
            get {
                return ResourceManager.GetString("18a4986e-bb3d-4ee9-be9f-e52913baf7c4", resourceCulture);
            }
        }
        
        internal static string _18acb7a8_0553_4482_9a47_56aa238d5282 {
            get {
                return ResourceManager.GetString("18acb7a8-0553-4482-9a47-56aa238d5282", resourceCulture);
            }
        }
        
        internal static string _18b22e70_c214_40a5_b6fb_cac705895530 {
            get {
                return ResourceManager.GetString("18b22e70-c214-40a5-b6fb-cac705895530", resourceCulture);
            }
        }
        
        internal static string _18bf16b7_ac38_4275_8c20_bf61f226ecb5 {
            get {
                return ResourceManager.GetString("18bf16b7-ac38-4275-8c20-bf61f226ecb5", resourceCulture);
            }
        }
        
        internal static string _18bff595_3223_4780_ac1b_fd5bc30e321a {
            get {
                return ResourceManager.GetString("18bff595-3223-4780-ac1b-fd5bc30e321a", resourceCulture);
            }
        }
        
        internal static string _18c6aed3_d0c2_48bb_846e_d01dd1a00b4d {
            get {
                return ResourceManager.GetString("18c6aed3-d0c2-48bb-846e-d01dd1a00b4d", resourceCulture);
            }
        }
        
        internal static string _18debe39_5915_47b1_919b_e6ca0c1f0ee8 {
            get {
                return ResourceManager.GetString("18debe39-5915-47b1-919b-e6ca0c1f0ee8", resourceCulture);
            }
        }
        
        internal static string _18e1f4ac_0fa2_49a3_9120_3cc404074516 {
            get {
                return ResourceManager.GetString("18e1f4ac-0fa2-49a3-9120-3cc404074516", resourceCulture);
            }
        }
        
        internal static string _18e50448_6acc_4f0c_b51e_cd3c11c92b08 {
            get {
                return ResourceManager.GetString("18e50448-6acc-4f0c-b51e-cd3c11c92b08", resourceCulture);
            }
        }
        
        internal static string _18e59644_e7c8_4185_9c3a_230aed2999e5 {
            get {
                return ResourceManager.GetString("18e59644-e7c8-4185-9c3a-230aed2999e5", resourceCulture);
            }
        }
        
        internal static string _18e8e487_f468_4e08_807f_7ae3938a1caf {
            get {
                return ResourceManager.GetString("18e8e487-f468-4e08-807f-7ae3938a1caf", resourceCulture);
            }
        }
        
        internal static string _18ea4600_0ae1_4bc6_a3cc_c53a797f999b {
            get {
                return ResourceManager.GetString("18ea4600-0ae1-4bc6-a3cc-c53a797f999b", resourceCulture);
            }
        }
        
        internal static string _18f1b149_9a98_4e3f_9f66_fca88f6e47d9 {
            get {
                return ResourceManager.GetString("18f1b149-9a98-4e3f-9f66-fca88f6e47d9", resourceCulture);
            }
        }
        
        internal static string _18feed30_06a7_4890_be5f_cd07fab8fb22 {
            get {
                return ResourceManager.GetString("18feed30-06a7-4890-be5f-cd07fab8fb22", resourceCulture);
            }
        }
        
        internal static string _19006e7b_60aa_4593_87da_f5618b05e7e9 {
            get {
                return ResourceManager.GetString("19006e7b-60aa-4593-87da-f5618b05e7e9", resourceCulture);
            }
        }
        
        internal static string _19025c02_4912_4855_baac_2bb038a849ea {
            get {
                return ResourceManager.GetString("19025c02-4912-4855-baac-2bb038a849ea", resourceCulture);
            }
        }
        
        internal static string _19065d59_52ad_467a_aaac_3c257a683caf {
            get {
                return ResourceManager.GetString("19065d59-52ad-467a-aaac-3c257a683caf", resourceCulture);
            }
        }
        
        internal static string _19088cc0_c3b2_4dae_8f05_fdbb2a2d8b1d {
            get {
                return ResourceManager.GetString("19088cc0-c3b2-4dae-8f05-fdbb2a2d8b1d", resourceCulture);
            }
        }
        
        internal static string _190dc85b_d16c_4a5a_8465_1c09afb2da61 {
            get {
                return ResourceManager.GetString("190dc85b-d16c-4a5a-8465-1c09afb2da61", resourceCulture);
            }
        }
        
        internal static string _19139221_1495_48e0_91b8_71cb4e84490a {
            get {
                return ResourceManager.GetString("19139221-1495-48e0-91b8-71cb4e84490a", resourceCulture);
            }
        }
        
        internal static string _19249d26_8344_405a_91dd_688ad2b4bca6 {
            get {
                return ResourceManager.GetString("19249d26-8344-405a-91dd-688ad2b4bca6", resourceCulture);
            }
        }
        
        internal static string _192dbc94_1914_4db6_966a_73842b8cc879 {
            get {
                return ResourceManager.GetString("192dbc94-1914-4db6-966a-73842b8cc879", resourceCulture);
            }
        }
        
        internal static string _1939d506_d1a6_4bc0_b56a_c0958ffdca50 {
            get {
                return ResourceManager.GetString("1939d506-d1a6-4bc0-b56a-c0958ffdca50", resourceCulture);
            }
        }
        
        internal static string _19460358_fb7e_4068_9bf6_470adb15b93f {
            get {
                return ResourceManager.GetString("19460358-fb7e-4068-9bf6-470adb15b93f", resourceCulture);
            }
        }
        
        internal static string _194dcae3_d2bc_4b73_8751_888f2ef1c1e1 {
            get {
                return ResourceManager.GetString("194dcae3-d2bc-4b73-8751-888f2ef1c1e1", resourceCulture);
            }
        }
        
        internal static string _19518f9a_6c8e_4a1f_acc8_f897b5fead77 {
            get {
                return ResourceManager.GetString("19518f9a-6c8e-4a1f-acc8-f897b5fead77", resourceCulture);
            }
        }
        
        internal static string _195a749a_a053_46ba_afaf_af54437e573d {
            get {
                return ResourceManager.GetString("195a749a-a053-46ba-afaf-af54437e573d", resourceCulture);
            }
        }
        
        internal static string _197292ad_0883_4944_8ff0_e29dcdcbf2c7 {
            get {
                return ResourceManager.GetString("197292ad-0883-4944-8ff0-e29dcdcbf2c7", resourceCulture);
            }
        }
        
        internal static string _1978b5d1_317a_49ad_9306_7f6d4082b44a {
            get {
                return ResourceManager.GetString("1978b5d1-317a-49ad-9306-7f6d4082b44a", resourceCulture);
            }
        }
        
        internal static string _1979f174_65aa_4bc3_a12d_92a4ff2f9c93 {
            get {
                return ResourceManager.GetString("1979f174-65aa-4bc3-a12d-92a4ff2f9c93", resourceCulture);
            }
        }
        
        internal static string _19845013_61b8_40d5_a515_42a0c3e3f805 {
            get {
                return ResourceManager.GetString("19845013-61b8-40d5-a515-42a0c3e3f805", resourceCulture);
            }
        }
        
        internal static string _1985ae75_a1f1_4833_bf85_640b4bd1f6b9 {
            get {
                return ResourceManager.GetString("1985ae75-a1f1-4833-bf85-640b4bd1f6b9", resourceCulture);
            }
        }
        
        internal static string _198842cb_67bc_4a73_80aa_6380248b84cf {
            get {
                return ResourceManager.GetString("198842cb-67bc-4a73-80aa-6380248b84cf", resourceCulture);
            }
        }
        
        internal static string _198e5bb1_c840_4ed8_87e7_b9cd39ab711a {
            get {
                return ResourceManager.GetString("198e5bb1-c840-4ed8-87e7-b9cd39ab711a", resourceCulture);
            }
        }
        
        internal static string _1990f699_89b3_4886_b378_bb0a1490fbf8 {
            get {
                return ResourceManager.GetString("1990f699-89b3-4886-b378-bb0a1490fbf8", resourceCulture);
            }
        }
        
        internal static string _19912777_65ca_4e8e_925d_eee6b05ddb19 {
            get {
                return ResourceManager.GetString("19912777-65ca-4e8e-925d-eee6b05ddb19", resourceCulture);
            }
        }
        
        internal static string _1995e4f8_40cd_43da_b6d2_79e1c4ba429d {
            get {
                return ResourceManager.GetString("1995e4f8-40cd-43da-b6d2-79e1c4ba429d", resourceCulture);
            }
        }
        
        internal static string _199cbc3a_d11e_44de_9031_374253c86d3a {
            get {
                return ResourceManager.GetString("199cbc3a-d11e-44de-9031-374253c86d3a", resourceCulture);
            }
        }
        
        internal static string _19aa4687_e6c6_4075_a4fb_e3dcab83119d {
            get {
                return ResourceManager.GetString("19aa4687-e6c6-4075-a4fb-e3dcab83119d", resourceCulture);
            }
        }
        
        internal static string _19ade964_50ed_477a_b61a_983b2c2c968f {
            get {
                return ResourceManager.GetString("19ade964-50ed-477a-b61a-983b2c2c968f", resourceCulture);
            }
        }
        
        internal static string _19ae9367_582b_4774_ab7c_71fdcec5f6b9 {
            get {
                return ResourceManager.GetString("19ae9367-582b-4774-ab7c-71fdcec5f6b9", resourceCulture);
            }
        }
        
        internal static string _19b68fc6_8b8e_4ee0_8d84_52576ba87f3b {
            get {
                return ResourceManager.GetString("19b68fc6-8b8e-4ee0-8d84-52576ba87f3b", resourceCulture);
            }
        }
        
        internal static string _19bca3c8_b923_4624_b489_c69c666eee8d {
            get {
                return ResourceManager.GetString("19bca3c8-b923-4624-b489-c69c666eee8d", resourceCulture);
            }
        }
        
        internal static string _19c77067_9be2_4bd7_a0e7_3f1aab493d4a {
            get {
                return ResourceManager.GetString("19c77067-9be2-4bd7-a0e7-3f1aab493d4a", resourceCulture);
            }
        }
        
        internal static string _19d147f9_93c6_43a9_951c_05016169fb1f {
            get {
                return ResourceManager.GetString("19d147f9-93c6-43a9-951c-05016169fb1f", resourceCulture);
            }
        }
        
        internal static string _19dd1140_d73c_43d3_8e05_acdca347a275 {
            get {
                return ResourceManager.GetString("19dd1140-d73c-43d3-8e05-acdca347a275", resourceCulture);
            }
        }
        
        internal static string _19e349fb_e4dd_493e_80e4_be8b976056a3 {
            get {
                return ResourceManager.GetString("19e349fb-e4dd-493e-80e4-be8b976056a3", resourceCulture);
            }
        }
        
        internal static string _19efc1bd_3323_4c25_a2c5_870d57121640 {
            get {
                return ResourceManager.GetString("19efc1bd-3323-4c25-a2c5-870d57121640", resourceCulture);
            }
        }
        
        internal static string _19efc7d0_05e2_4ae8_b8d3_da3c8c96fb8f {
            get {
                return ResourceManager.GetString("19efc7d0-05e2-4ae8-b8d3-da3c8c96fb8f", resourceCulture);
            }
        }
        
        internal static string _19f9ed4b_e704_4159_9842_02b9b4de9e9c {
            get {
                return ResourceManager.GetString("19f9ed4b-e704-4159-9842-02b9b4de9e9c", resourceCulture);
            }
        }
        
        internal static string _19fd1584_3904_42a2_acd9_13371c931272 {
            get {
                return ResourceManager.GetString("19fd1584-3904-42a2-acd9-13371c931272", resourceCulture);
            }
        }
        
        internal static string _1a029b71_6cd7_4187_8f85_9cc3a895d62e {
            get {
                return ResourceManager.GetString("1a029b71-6cd7-4187-8f85-9cc3a895d62e", resourceCulture);
            }
        }
        
        internal static string _1a02c8fe_0be5_44cd_b8d8_58bc6449350f {
            get {
                return ResourceManager.GetString("1a02c8fe-0be5-44cd-b8d8-58bc6449350f", resourceCulture);
            }
        }
        
        internal static string _1a08018b_ed34_42c2_afe4_5e4dc6d77263 {
            get {
                return ResourceManager.GetString("1a08018b-ed34-42c2-afe4-5e4dc6d77263", resourceCulture);
            }
        }
        
        internal static string _1a0f4388_cdf9_4aea_a70c_2f49e7364dc5 {
            get {
                return ResourceManager.GetString("1a0f4388-cdf9-4aea-a70c-2f49e7364dc5", resourceCulture);
            }
        }
        
        internal static string _1a156cea_7e8c_4b6e_9a1a_303dd7899d53 {
            get {
                return ResourceManager.GetString("1a156cea-7e8c-4b6e-9a1a-303dd7899d53", resourceCulture);
            }
        }
        
        internal static string _1a1763dc_756b_4738_a073_aab20d1f5140 {
            get {
                return ResourceManager.GetString("1a1763dc-756b-4738-a073-aab20d1f5140", resourceCulture);
            }
        }
    }
}
