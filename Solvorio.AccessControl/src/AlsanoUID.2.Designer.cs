namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _02e250e6_ba11_48cc_ac3a_ab45a12a2539 {
            get {
                return ResourceManager.GetString("02e250e6-ba11-48cc-ac3a-ab45a12a2539", resourceCulture);
            }
        }
        
        internal static string _02ec55eb_8ace_44e3_99e8_78b4b122725d {
            get {
                return ResourceManager.GetString("02ec55eb-8ace-44e3-99e8-78b4b122725d", resourceCulture);
            }
        }
        
        internal static string _02fbbe9f_2cf9_49b3_8437_25e64d3be790 {
            get {
                return ResourceManager.GetString("02fbbe9f-2cf9-49b3-8437-25e64d3be790", resourceCulture);
            }
        }
        
        internal static string _030089bd_c448_4d45_8830_14bbb1e04666 {
            get {
                return ResourceManager.GetString("030089bd-c448-4d45-8830-14bbb1e04666", resourceCulture);
            }
        }
        
        internal static string _030a204e_336a_45c8_b82f_cc48d477418f {
            get {
                return ResourceManager.GetString("030a204e-336a-45c8-b82f-cc48d477418f", resourceCulture);
            }
        }
        
        internal static string _030d115f_95c6_45db_8351_e391f2564baa {
            get {
                return ResourceManager.GetString("030d115f-95c6-45db-8351-e391f2564baa", resourceCulture);
            }
        }
        
        internal static string _030e8f4a_8cd6_448a_b2c4_c1bf05e51c83 {
            get {
                return ResourceManager.GetString("030e8f4a-8cd6-448a-b2c4-c1bf05e51c83", resourceCulture);
            }
        }
        
        internal static string _03110e8d_0a28_486b_97a8_6ed7929f5de0 {
            get {
                return ResourceManager.GetString("03110e8d-0a28-486b-97a8-6ed7929f5de0", resourceCulture);
            }
        }
        
        internal static string _0311f12f_2c2c_43ce_a472_c1e43e1f4fc9 {
            get {
                return ResourceManager.GetString("0311f12f-2c2c-43ce-a472-c1e43e1f4fc9", resourceCulture);
            }
        }
        
        internal static string _031cab2d_3631_46a3_8563_715a107c32cd {
            get {
                return ResourceManager.GetString("031cab2d-3631-46a3-8563-715a107c32cd", resourceCulture);
            }
        }
        
        internal static string _032511d1_3a49_40b3_9f7f_ca597ff25f8d {
            get {
                return ResourceManager.GetString("032511d1-3a49-40b3-9f7f-ca597ff25f8d", resourceCulture);
            }
        }
        
        internal static string _0325527e_5b0c_4e29_99b5_d32c357515d6 {
            get {
                return ResourceManager.GetString("0325527e-5b0c-4e29-99b5-d32c357515d6", resourceCulture);
            }
        }
        
        internal static string _0326b997_825c_4a0a_a9bf_2d5e9d256203 {
            get {
                return ResourceManager.GetString("0326b997-825c-4a0a-a9bf-2d5e9d256203", resourceCulture);
            }
        }
        
        internal static string _0326bd53_663b_4025_a966_9190aa0e692f {
            get {
                return ResourceManager.GetString("0326bd53-663b-4025-a966-9190aa0e692f", resourceCulture);
            }
        }
        
        internal static string _0335dc87_757b_45ad_be5d_f38a963fb244 {
            get {
                return ResourceManager.GetString("0335dc87-757b-45ad-be5d-f38a963fb244", resourceCulture);
            }
        }
        
        internal static string _03370215_b404_4cee_92d2_72a3f9513e69 {
            get {
                return ResourceManager.GetString("03370215-b404-4cee-92d2-72a3f9513e69", resourceCulture);
            }
        }
        
        internal static string _0342f283_7921_4b80_8127_8dae07c65f99 {
            get {
                return ResourceManager.GetString("0342f283-7921-4b80-8127-8dae07c65f99", resourceCulture);
            }
        }
        
        internal static string _0348fa89_dfd9_4760_be90_25c544d2a808 {
            get {
                return ResourceManager.GetString("0348fa89-dfd9-4760-be90-25c544d2a808", resourceCulture);
            }
        }
        
        internal static string _034fb1e9_503f_4ebf_bd97_54d820ba0718 {
            get {
                return ResourceManager.GetString("034fb1e9-503f-4ebf-bd97-54d820ba0718", resourceCulture);
            }
        }
        
        internal static string _03522b4d_0092_452a_9e56_67e05d5e822f {
            get {
                return ResourceManager.GetString("03522b4d-0092-452a-9e56-67e05d5e822f", resourceCulture);
            }
        }
        
        internal static string _03539726_8dd5_4713_a5bf_b3de90b7d78c {
            get {
                return ResourceManager.GetString("03539726-8dd5-4713-a5bf-b3de90b7d78c", resourceCulture);
            }
        }
        
        internal static string _035bc2a9_2b1a_4a2b_8293_af29b34aaf21 {
            get {
                return ResourceManager.GetString("035bc2a9-2b1a-4a2b-8293-af29b34aaf21", resourceCulture);
            }
        }
        
        internal static string _035e42a5_03b4_48f5_a281_d1a46675d427 {
            get {
                return ResourceManager.GetString("035e42a5-03b4-48f5-a281-d1a46675d427", resourceCulture);
            }
        }
        
        internal static string _0362b58e_3e33_4ee4_b3d6_29c3a1e3fdcd {
            get {
                return ResourceManager.GetString("0362b58e-3e33-4ee4-b3d6-29c3a1e3fdcd", resourceCulture);
            }
        }
        
        internal static string _03664d8c_7d84_4b93_b346_9900ac215276 {
            get {
                return ResourceManager.GetString("03664d8c-7d84-4b93-b346-9900ac215276", resourceCulture);
            }
        }
        
        internal static string _0368c4fa_9464_45f4_b170_7b858da7f5b5 {
            get {
                return ResourceManager.GetString("0368c4fa-9464-45f4-b170-7b858da7f5b5", resourceCulture);
            }
        }
        
        internal static string _036a342f_b545_472b_aa13_f05bdda463ba {
            get {
                return ResourceManager.GetString("036a342f-b545-472b-aa13-f05bdda463ba", resourceCulture);
            }
        }
        
        internal static string _037e2929_d900_41a9_8388_b23043dce3f3 {
            get {
                return ResourceManager.GetString("037e2929-d900-41a9-8388-b23043dce3f3", resourceCulture);
            }
        }
        
        internal static string _0387cad7_5384_4853_814e_8e070bd5cee4 {
            get {
                return ResourceManager.GetString("0387cad7-5384-4853-814e-8e070bd5cee4", resourceCulture);
            }
        }
        
        internal static string _0390005e_0079_4331_b9a8_adcb5313e96f {
            get {
                return ResourceManager.GetString("0390005e-0079-4331-b9a8-adcb5313e96f", resourceCulture);
            }
        }
        
        internal static string _0390ba90_2c66_4ed6_9630_1aee47222a59 {
            get {
                return ResourceManager.GetString("0390ba90-2c66-4ed6-9630-1aee47222a59", resourceCulture);
            }
        }
        
        internal static string _03acd6d5_7b46_4bca_8654_480f5efdf470 {
            get {
                return ResourceManager.GetString("03acd6d5-7b46-4bca-8654-480f5efdf470", resourceCulture);
            }
        }
        
        internal static string _03b5a4a7_d847_4c27_a954_8978d095228c {
            get {
                return ResourceManager.GetString("03b5a4a7-d847-4c27-a954-8978d095228c", resourceCulture);
            }
        }
        
        internal static string _03caa7e3_f24f_4bc5_be53_b7a5c2fb44a9 {
            get {
                return ResourceManager.GetString("03caa7e3-f24f-4bc5-be53-b7a5c2fb44a9", resourceCulture);
            }
        }
        
        internal static string _03cc907a_c645_4515_acb8_b2e50d4a3363 {
            get {
                return ResourceManager.GetString("03cc907a-c645-4515-acb8-b2e50d4a3363", resourceCulture);
            }
        }
        
        internal static string _03cd8ac6_a199_4a67_ac09_43faabf92ca6 {
            get {
                return ResourceManager.GetString("03cd8ac6-a199-4a67-ac09-43faabf92ca6", resourceCulture);
            }
        }
        
        internal static string _03e1c6f2_923e_430e_ba3d_4a1a5e4fdb82 {
            get {
                return ResourceManager.GetString("03e1c6f2-923e-430e-ba3d-4a1a5e4fdb82", resourceCulture);
            }
        }
        
        internal static string _03e65de5_2da2_4af2_a0a8_fef7937fda2a {
            get {
                return ResourceManager.GetString("03e65de5-2da2-4af2-a0a8-fef7937fda2a", resourceCulture);
            }
        }
        
        internal static string _03e6f373_d415_46a8_bc27_71911d4c6040 {
            get {
                return ResourceManager.GetString("03e6f373-d415-46a8-bc27-71911d4c6040", resourceCulture);
            }
        }
        
        internal static string _03e980d2_7e95_42bd_9b3e_21d8aacff45f {
            get {
                return ResourceManager.GetString("03e980d2-7e95-42bd-9b3e-21d8aacff45f", resourceCulture);
            }
        }
        
        internal static string _03ece5d8_c312_43db_bd59_73b642a3c594 {
            get {
                return ResourceManager.GetString("03ece5d8-c312-43db-bd59-73b642a3c594", resourceCulture);
            }
        }
        
        internal static string _0406c1d3_ca2b_4279_8f22_570159f34ec2 {
            get {
                return ResourceManager.GetString("0406c1d3-ca2b-4279-8f22-570159f34ec2", resourceCulture);
            }
        }
        
        internal static string _040eef2a_8e18_48b4_9b61_b4654202f55e {
            get {
                return ResourceManager.GetString("040eef2a-8e18-48b4-9b61-b4654202f55e", resourceCulture);
            }
        }
        
        internal static string _04125f4d_5345_463d_9f44_c2bb98566719 {
            get {
                return ResourceManager.GetString("04125f4d-5345-463d-9f44-c2bb98566719", resourceCulture);
            }
        }
        
        internal static string _04136226_662a_4933_bcdf_bae668a88d1c {
            get {
                return ResourceManager.GetString("04136226-662a-4933-bcdf-bae668a88d1c", resourceCulture);
            }
        }
        
        internal static string _041d10d8_0cf9_4108_b437_0249c9d13d97 {
            get {
                return ResourceManager.GetString("041d10d8-0cf9-4108-b437-0249c9d13d97", resourceCulture);
            }
        }
        
        internal static string _0426f548_c226_4b64_8ec8_bd7a5f69d8e8 {
            get {
                return ResourceManager.GetString("0426f548-c226-4b64-8ec8-bd7a5f69d8e8", resourceCulture);
            }
        }
        
        internal static string _0428cac7_0422_4122_a6ff_2beec0ce00fa {
            get {
                return ResourceManager.GetString("0428cac7-0422-4122-a6ff-2beec0ce00fa", resourceCulture);
            }
        }
        
        internal static string _042dde4b_cf31_4424_bff0_237b1aff60ce {
            get {
                return ResourceManager.GetString("042dde4b-cf31-4424-bff0-237b1aff60ce", resourceCulture);
            }
        }
        
        internal static string _043455be_42f1_4e8b_8675_8be872b02ad1 {
            get {
                return ResourceManager.GetString("043455be-42f1-4e8b-8675-8be872b02ad1", resourceCulture);
            }
        }
        
        internal static string _043cb1ce_a9b0_4ed2_88ca_99b06ca4164f {
            get {
                return ResourceManager.GetString("043cb1ce-a9b0-4ed2-88ca-99b06ca4164f", resourceCulture);
            }
        }
        
        internal static string _04440235_61d3_4c04_ae27_65dcbfdff84a {
            get {
                return ResourceManager.GetString("04440235-61d3-4c04-ae27-65dcbfdff84a", resourceCulture);
            }
        }
        
        internal static string _04473895_9583_448f_8f3e_db6c0a87d735 {
            get {
                return ResourceManager.GetString("04473895-9583-448f-8f3e-db6c0a87d735", resourceCulture);
            }
        }
        
        internal static string _04480226_4540_4d7e_8800_2dbdedf2d5dc {
            get {
                return ResourceManager.GetString("04480226-4540-4d7e-8800-2dbdedf2d5dc", resourceCulture);
            }
        }
        
        internal static string _04481eb2_8be6_4614_8663_5f4e898e0599 {
            get {
                return ResourceManager.GetString("04481eb2-8be6-4614-8663-5f4e898e0599", resourceCulture);
            }
        }
        
        internal static string _044e09f7_209c_4519_9ee7_721737bb47ae {
            get {
                return ResourceManager.GetString("044e09f7-209c-4519-9ee7-721737bb47ae", resourceCulture);
            }
        }
        
        internal static string _044f6d8a_dce0_4b69_8f14_d5d3423ff56c {
            get {
                return ResourceManager.GetString("044f6d8a-dce0-4b69-8f14-d5d3423ff56c", resourceCulture);
            }
        }
        
        internal static string _045ad970_dc7c_4527_8224_c98afb953818 {
            get {
                return ResourceManager.GetString("045ad970-dc7c-4527-8224-c98afb953818", resourceCulture);
            }
        }
        
        internal static string _045bf1f2_4a22_4528_88f7_3d91f04d2efc {
            get {
                return ResourceManager.GetString("045bf1f2-4a22-4528-88f7-3d91f04d2efc", resourceCulture);
            }
        }
        
        internal static string _045fc81d_77f4_4ce9_b72a_6ac5a820937d {
            get {
                return ResourceManager.GetString("045fc81d-77f4-4ce9-b72a-6ac5a820937d", resourceCulture);
            }
        }
        
        internal static string _0461a15a_5fc7_4ac5_95a8_1ebe2a2a1ebd {
            get {
                return ResourceManager.GetString("0461a15a-5fc7-4ac5-95a8-1ebe2a2a1ebd", resourceCulture);
            }
        }
        
        internal static string _04641d22_d213_498e_a208_81a5600a370c {
            get {
                return ResourceManager.GetString("04641d22-d213-498e-a208-81a5600a370c", resourceCulture);
            }
        }
        
        internal static string _046d8769_4156_41cc_ad10_8f0b1ac14966 {
            get {
                return ResourceManager.GetString("046d8769-4156-41cc-ad10-8f0b1ac14966", resourceCulture);
            }
        }
        
        internal static string _0471dae4_9b94_40e1_af02_4c0d35d33115 {
            get {
                return ResourceManager.GetString("0471dae4-9b94-40e1-af02-4c0d35d33115", resourceCulture);
            }
        }
        
        internal static string _047905b5_6dfb_425d_ab03_ac4371e1ef1d {
            get {
                return ResourceManager.GetString("047905b5-6dfb-425d-ab03-ac4371e1ef1d", resourceCulture);
            }
        }
        
        internal static string _048850e7_5002_47b8_abf0_1c6db24c5774 {
            get {
                return ResourceManager.GetString("048850e7-5002-47b8-abf0-1c6db24c5774", resourceCulture);
            }
        }
        
        internal static string _048c318c_b66b_44f3_b757_a74a981e1d73 {
            get {
                return ResourceManager.GetString("048c318c-b66b-44f3-b757-a74a981e1d73", resourceCulture);
            }
        }
        
        internal static string _049b60db_6945_4aae_b2e7_0351844271f4 {
            get {
                return ResourceManager.GetString("049b60db-6945-4aae-b2e7-0351844271f4", resourceCulture);
            }
        }
        
        internal static string _049d66e7_a4c4_4deb_a0a5_b6a2a016b1bf {
            get {
                return ResourceManager.GetString("049d66e7-a4c4-4deb-a0a5-b6a2a016b1bf", resourceCulture);
            }
        }
        
        internal static string _04a4d3bd_95af_47e9_b4b1_4649f3e0f131 {
            get {
                return ResourceManager.GetString("04a4d3bd-95af-47e9-b4b1-4649f3e0f131", resourceCulture);
            }
        }
        
        internal static string _04a9536f_8686_45d9_b244_489c1a386e08 {
            get {
                return ResourceManager.GetString("04a9536f-8686-45d9-b244-489c1a386e08", resourceCulture);
            }
        }
        
        internal static string _04abb7ab_dc51_4932_abb6_a0540553f3c1 {
            get {
                return ResourceManager.GetString("04abb7ab-dc51-4932-abb6-a0540553f3c1", resourceCulture);
            }
        }
        
        internal static string _04ae14c7_4c92_4816_b89f_d061f6656aef {
            get {
                return ResourceManager.GetString("04ae14c7-4c92-4816-b89f-d061f6656aef", resourceCulture);
            }
        }
        
        internal static string _04b71be4_7c41_4632_94f8_d9704683bd9f {
            get {
                return ResourceManager.GetString("04b71be4-7c41-4632-94f8-d9704683bd9f", resourceCulture);
            }
        }
        
        internal static string _04ba100d_b41c_4b01_8d59_66fbdab37bb3 {
            get {
                return ResourceManager.GetString("04ba100d-b41c-4b01-8d59-66fbdab37bb3", resourceCulture);
            }
        }
        
        internal static string _04bb7c83_b0a9_4c59_9e17_c6c96f399aff {
            get {
                return ResourceManager.GetString("04bb7c83-b0a9-4c59-9e17-c6c96f399aff", resourceCulture);
            }
        }
        
        internal static string _04c339a2_60e8_45b7_960a_ca8a59383e38 {
            get {
                return ResourceManager.GetString("04c339a2-60e8-45b7-960a-ca8a59383e38", resourceCulture);
            }
        }
        
        internal static string _04d6517f_1cde_4556_b88c_c84106f5c63a {
            get {
                return ResourceManager.GetString("04d6517f-1cde-4556-b88c-c84106f5c63a", resourceCulture);
            }
        }
        
        internal static string _04d74857_b608_4c87_a5ea_e92bc488ca15 {
            get {
                return ResourceManager.GetString("04d74857-b608-4c87-a5ea-e92bc488ca15", resourceCulture);
            }
        }
        
        internal static string _04dc0183_813f_45fd_8d43_5bf63eff6277 {
            get {
                return ResourceManager.GetString("04dc0183-813f-45fd-8d43-5bf63eff6277", resourceCulture);
            }
        }
        
        internal static string _04dcc403_6bf0_43b6_9225_0f4afc0db1f2 {
            get {
                return ResourceManager.GetString("04dcc403-6bf0-43b6-9225-0f4afc0db1f2", resourceCulture);
            }
        }
        
        internal static string _04ed7957_b52f_41fe_8e62_782d5e567745 {
            get {
                return ResourceManager.GetString("04ed7957-b52f-41fe-8e62-782d5e567745", resourceCulture);
            }
        }
        
        internal static string _04ee7ffa_7d22_4cfa_b171_535595403d2b {
            get {
                return ResourceManager.GetString("04ee7ffa-7d22-4cfa-b171-535595403d2b", resourceCulture);
            }
        }
        
        internal static string _04f194ac_84b0_4cde_b1c7_dbec857ece0c {
            get {
                return ResourceManager.GetString("04f194ac-84b0-4cde-b1c7-dbec857ece0c", resourceCulture);
            }
        }
        
        internal static string _04fca4c7_ff9b_4a9c_a693_cae919589f53 {
            get {
                return ResourceManager.GetString("04fca4c7-ff9b-4a9c-a693-cae919589f53", resourceCulture);
            }
        }
        
        internal static string _04fd53ba_c3c5_42af_9ba2_e1f4205f81cd {
            get {
                return ResourceManager.GetString("04fd53ba-c3c5-42af-9ba2-e1f4205f81cd", resourceCulture);
            }
        }
        
        internal static string _050b9a30_a850_4a3b_9f83_1c5a84dbb9bd {
            get {
                return ResourceManager.GetString("050b9a30-a850-4a3b-9f83-1c5a84dbb9bd", resourceCulture);
            }
        }
        
        internal static string _050e46cd_554a_4420_a7d0_c27c8a11069c {
            get {
                return ResourceManager.GetString("050e46cd-554a-4420-a7d0-c27c8a11069c", resourceCulture);
            }
        }
        
        internal static string _05252ec5_50c2_4028_82dc_ba7e5c54182b {
            get {
                return ResourceManager.GetString("05252ec5-50c2-4028-82dc-ba7e5c54182b", resourceCulture);
            }
        }
        
        internal static string _05290cb6_044e_4152_9aff_80405563fa8c {
            get {
                return ResourceManager.GetString("05290cb6-044e-4152-9aff-80405563fa8c", resourceCulture);
            }
        }
        
        internal static string _053d2a94_1c1d_4d05_94c7_85d0748eb80a {
            get {
                return ResourceManager.GetString("053d2a94-1c1d-4d05-94c7-85d0748eb80a", resourceCulture);
            }
        }
        
        internal static string _0545240f_1832_4a86_992b_6432209baa4b {
            get {
                return ResourceManager.GetString("0545240f-1832-4a86-992b-6432209baa4b", resourceCulture);
            }
        }
        
        internal static string _05465a6d_8ff7_440b_9b41_f672382663c3 {
            get {
                return ResourceManager.GetString("05465a6d-8ff7-440b-9b41-f672382663c3", resourceCulture);
            }
        }
        
        internal static string _054c70ab_83c1_42f8_b7ab_357ca915b10d {
            get {
                return ResourceManager.GetString("054c70ab-83c1-42f8-b7ab-357ca915b10d", resourceCulture);
            }
        }
        
        internal static string _0552abc0_56c6_41b0_847f_45e5dd9c6e13 {
            get {
                return ResourceManager.GetString("0552abc0-56c6-41b0-847f-45e5dd9c6e13", resourceCulture);
            }
        }
        
        internal static string _05539d69_96b6_45db_90c9_19aa90ae9cb6 {
            get {
                return ResourceManager.GetString("05539d69-96b6-45db-90c9-19aa90ae9cb6", resourceCulture);
            }
        }
        
        internal static string _055a00f9_f5f3_4ae0_9081_9904f9973e9b {
            get {
                return ResourceManager.GetString("055a00f9-f5f3-4ae0-9081-9904f9973e9b", resourceCulture);
            }
        }
        
        internal static string _0561f7ea_285b_41d4_b5bc_1a787b7b7786 {
            get {
                return ResourceManager.GetString("0561f7ea-285b-41d4-b5bc-1a787b7b7786", resourceCulture);
            }
        }
        
        internal static string _05695f53_7072_4341_9462_c460d6982831 {
            get {
                return ResourceManager.GetString("05695f53-7072-4341-9462-c460d6982831", resourceCulture);
            }
        }
        
        internal static string _05743928_3faa_40a6_bca1_851f6d3debf2 {
            get {
                return ResourceManager.GetString("05743928-3faa-40a6-bca1-851f6d3debf2", resourceCulture);
            }
        }
        
        internal static string _0574b04b_eeb2_4875_91ff_3be237caecb4 {
            get {
                return ResourceManager.GetString("0574b04b-eeb2-4875-91ff-3be237caecb4", resourceCulture);
            }
        }
        
        internal static string _05865849_acb9_49e5_8969_47e33ba1b41f {
            get {
                return ResourceManager.GetString("05865849-acb9-49e5-8969-47e33ba1b41f", resourceCulture);
            }
        }
        
        internal static string _058d10e2_e5b3_4bc5_84e0_ed1dc28ef46e {
            get {
                return ResourceManager.GetString("058d10e2-e5b3-4bc5-84e0-ed1dc28ef46e", resourceCulture);
            }
        }
        
        internal static string _05912504_137c_4d73_91e4_a9ebd157f4b3 {
            get {
                return ResourceManager.GetString("05912504-137c-4d73-91e4-a9ebd157f4b3", resourceCulture);
            }
        }
        
        internal static string _0592f63c_d291_41a2_b2a1_91e4102110dd {
            get {
                return ResourceManager.GetString("0592f63c-d291-41a2-b2a1-91e4102110dd", resourceCulture);
            }
        }
        
        internal static string _0593b20d_e9e9_470a_9d44_0a3896a4f0c7 {
            get {
                return ResourceManager.GetString("0593b20d-e9e9-470a-9d44-0a3896a4f0c7", resourceCulture);
            }
        }
        
        internal static string _059852b3_ed3c_4445_9f6e_ce39c4b67ddd {
            get {
                return ResourceManager.GetString("059852b3-ed3c-4445-9f6e-ce39c4b67ddd", resourceCulture);
            }
        }
        
        internal static string _059f8c63_628e_45c0_9da4_530e6a875d63 {
            get {
                return ResourceManager.GetString("059f8c63-628e-45c0-9da4-530e6a875d63", resourceCulture);
            }
        }
        
        internal static string _05a010fa_86d1_4764_8dd7_33395bd0e5cc {
            get {
                return ResourceManager.GetString("05a010fa-86d1-4764-8dd7-33395bd0e5cc", resourceCulture);
            }
        }
        
        internal static string _05a0b054_e481_413b_95b0_41f6e64a0f01 {
            get {
                return ResourceManager.GetString("05a0b054-e481-413b-95b0-41f6e64a0f01", resourceCulture);
            }
        }
        
        internal static string _05acffca_4975_405b_af26_cd14ed43f19b {
            get {
                return ResourceManager.GetString("05acffca-4975-405b-af26-cd14ed43f19b", resourceCulture);
            }
        }
        
        internal static string _05ad6584_720d_4c1b_ac2c_f3f1ecc218a5 {
            get {
                return ResourceManager.GetString("05ad6584-720d-4c1b-ac2c-f3f1ecc218a5", resourceCulture);
            }
        }
        
        internal static string _05b9394e_9678_4792_a90a_9d8d12b98a4b {
            get {
                return ResourceManager.GetString("05b9394e-9678-4792-a90a-9d8d12b98a4b", resourceCulture);
            }
        }
        
        internal static string _05bbbdc3_23b3_4b59_bd5b_e9a6a0af64f0 {
            get {
                return ResourceManager.GetString("05bbbdc3-23b3-4b59-bd5b-e9a6a0af64f0", resourceCulture);
            }
        }
        
        internal static string _05bee343_cbbb_46a3_9ef9_753a64dc2e4e {
            get {
                return ResourceManager.GetString("05bee343-cbbb-46a3-9ef9-753a64dc2e4e", resourceCulture);
            }
        }
        
        internal static string _05c25963_f74c_4cc6_b7e1_765b93a50cd0 {
            get {
                return ResourceManager.GetString("05c25963-f74c-4cc6-b7e1-765b93a50cd0", resourceCulture);
            }
        }
        
        internal static string _05def327_b310_45f6_b3ad_7131a67f0d00 {
            get {
                return ResourceManager.GetString("05def327-b310-45f6-b3ad-7131a67f0d00", resourceCulture);
            }
        }
        
        internal static string _05e8e2e4_f016_4495_9932_be29263bf326 {
            get {
                return ResourceManager.GetString("05e8e2e4-f016-4495-9932-be29263bf326", resourceCulture);
            }
        }
        
        internal static string _05ed36eb_8c7c_44b8_ab9b_adcba8e5d8d7 {
            get {
                return ResourceManager.GetString("05ed36eb-8c7c-44b8-ab9b-adcba8e5d8d7", resourceCulture);
            }
        }
        
        internal static string _05f0c3ed_ac6b_4aa9_9182_a91b09ee5f0c {
            get {
                return ResourceManager.GetString("05f0c3ed-ac6b-4aa9-9182-a91b09ee5f0c", resourceCulture);
            }
        }
        
        internal static string _05f41098_ed69_4319_b29d_e46da44258c9 {
            get {
                return ResourceManager.GetString("05f41098-ed69-4319-b29d-e46da44258c9", resourceCulture);
            }
        }
        
        internal static string _05f5f2e8_ba3a_414c_8bf1_a6c30e83dead {
            get {
                return ResourceManager.GetString("05f5f2e8-ba3a-414c-8bf1-a6c30e83dead", resourceCulture);
            }
        }
        
        internal static string _05f79d27_a17f_4750_8856_4840dae75511 {
            get {
                return ResourceManager.GetString("05f79d27-a17f-4750-8856-4840dae75511", resourceCulture);
            }
        }
        
        internal static string _0603c2ac_fc69_40dc_85f5_ff2780275969 {
            get {
                return ResourceManager.GetString("0603c2ac-fc69-40dc-85f5-ff2780275969", resourceCulture);
            }
        }
        
        internal static string _060477e5_42f7_4c65_88af_4508978d59d9 {
            get {
                return ResourceManager.GetString("060477e5-42f7-4c65-88af-4508978d59d9", resourceCulture);
            }
        }
        
        internal static string _06075fe5_424d_4962_96ec_f3b56e2a5699 {
            get {
                return ResourceManager.GetString("06075fe5-424d-4962-96ec-f3b56e2a5699", resourceCulture);
            }
        }
        
        internal static string _061010ef_fa8b_41c6_8ffe_9fd108c0e6dc {
            get {
                return ResourceManager.GetString("061010ef-fa8b-41c6-8ffe-9fd108c0e6dc", resourceCulture);
            }
        }
        
        internal static string _061afd3d_d195_4a1c_b2af_f2d38632f3d2 {
            get {
                return ResourceManager.GetString("061afd3d-d195-4a1c-b2af-f2d38632f3d2", resourceCulture);
            }
        }
        
        internal static string _061dafe0_3e6d_490d_b5a6_86f2de83efe0 {
            get {
                return ResourceManager.GetString("061dafe0-3e6d-490d-b5a6-86f2de83efe0", resourceCulture);
            }
        }
        
        internal static string _062556ac_3f4c_493f_acc0_1d2c25d4d256 {
            get {
                return ResourceManager.GetString("062556ac-3f4c-493f-acc0-1d2c25d4d256", resourceCulture);
            }
        }
        
        internal static string _063a418b_d8e6_4c6a_ac53_e6970f013c55 {
            get {
                return ResourceManager.GetString("063a418b-d8e6-4c6a-ac53-e6970f013c55", resourceCulture);
            }
        }
        
        internal static string _06467e8f_54c5_40c7_8520_7118aac3d686 {
            get {
                return ResourceManager.GetString("06467e8f-54c5-40c7-8520-7118aac3d686", resourceCulture);
            }
        }
        
        internal static string _0648c52d_f79f_4752_9a85_5471e75a275d {
            get {
                return ResourceManager.GetString("0648c52d-f79f-4752-9a85-5471e75a275d", resourceCulture);
            }
        }
        
        internal static string _0651265a_7910_4460_9bab_84f2cac08dde {
            get {
                return ResourceManager.GetString("0651265a-7910-4460-9bab-84f2cac08dde", resourceCulture);
            }
        }
        
        internal static string _0651fd62_6446_477c_a155_0e464cd55bb7 {
            get {
                return ResourceManager.GetString("0651fd62-6446-477c-a155-0e464cd55bb7", resourceCulture);
            }
        }
        
        internal static string _06524e7f_7c51_4456_b5ed_b027d672c3e9 {
            get {
                return ResourceManager.GetString("06524e7f-7c51-4456-b5ed-b027d672c3e9", resourceCulture);
            }
        }
        
        internal static string _0653080e_6d86_4cdd_aaf3_c3f00d4aa57e {
            get {
                return ResourceManager.GetString("0653080e-6d86-4cdd-aaf3-c3f00d4aa57e", resourceCulture);
            }
        }
        
        internal static string _0656bf39_5010_4424_84bb_5b9a3ba9f605 {
            get {
                return ResourceManager.GetString("0656bf39-5010-4424-84bb-5b9a3ba9f605", resourceCulture);
            }
        }
        
        internal static string _065bd8ab_1821_4090_a773_d31031954338 {
            get {
                return ResourceManager.GetString("065bd8ab-1821-4090-a773-d31031954338", resourceCulture);
            }
        }
        
        internal static string _06696d18_e968_4c43_b949_02c995d12fcd {
            get {
                return ResourceManager.GetString("06696d18-e968-4c43-b949-02c995d12fcd", resourceCulture);
            }
        }
        
        internal static string _0669c113_345f_4d8b_959f_0dcea8f4be73 {
            get {
                return ResourceManager.GetString("0669c113-345f-4d8b-959f-0dcea8f4be73", resourceCulture);
            }
        }
        
        internal static string _066a83f3_d762_4172_be03_80ba54ec5af3 {
            get {
                return ResourceManager.GetString("066a83f3-d762-4172-be03-80ba54ec5af3", resourceCulture);
            }
        }
        
        internal static string _067121d1_666c_4fb0_9b40_81ea2b03fc75 {
            get {
                return ResourceManager.GetString("067121d1-666c-4fb0-9b40-81ea2b03fc75", resourceCulture);
            }
        }
    }
}
