namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _7a23f28c_9aad_40c0_a224_dab81376f2ad {
            get {
                return ResourceManager.GetString("7a23f28c-9aad-40c0-a224-dab81376f2ad", resourceCulture);
            }
        }
        
        internal static string _7a393ca2_ee83_4377_aea3_1bd45dab0c7e {
            get {
                return ResourceManager.GetString("7a393ca2-ee83-4377-aea3-1bd45dab0c7e", resourceCulture);
            }
        }
        
        internal static string _7a3dc975_29c0_4bd4_ab2f_2ed4e2017e0f {
            get {
                return ResourceManager.GetString("7a3dc975-29c0-4bd4-ab2f-2ed4e2017e0f", resourceCulture);
            }
        }
        
        internal static string _7a43980c_7ead_411c_94d5_d3e987c0e37c {
            get {
                return ResourceManager.GetString("7a43980c-7ead-411c-94d5-d3e987c0e37c", resourceCulture);
            }
        }
        
        internal static string _7a44753a_4a3e_45a6_9bda_70ad41650963 {
            get {
                return ResourceManager.GetString("7a44753a-4a3e-45a6-9bda-70ad41650963", resourceCulture);
            }
        }
        
        internal static string _7a4761ab_e650_4d38_ba59_74cacc0b68e0 {
            get {
                return ResourceManager.GetString("7a4761ab-e650-4d38-ba59-74cacc0b68e0", resourceCulture);
            }
        }
        
        internal static string _7a47c05b_7f08_464a_8a73_038e9ba92d29 {
            get {
                return ResourceManager.GetString("7a47c05b-7f08-464a-8a73-038e9ba92d29", resourceCulture);
            }
        }
        
        internal static string _7a4de2af_9057_4cd2_9846_3b7d621b0425 {
            get {
                return ResourceManager.GetString("7a4de2af-9057-4cd2-9846-3b7d621b0425", resourceCulture);
            }
        }
        
        internal static string _7a5a1e43_ee0e_4415_889e_36ee25b402f7 {
            get {
                return ResourceManager.GetString("7a5a1e43-ee0e-4415-889e-36ee25b402f7", resourceCulture);
            }
        }
        
        internal static string _7a5a7fbc_b804_4057_b55c_ac26343222d0 {
            get {
                return ResourceManager.GetString("7a5a7fbc-b804-4057-b55c-ac26343222d0", resourceCulture);
            }
        }
        
        internal static string _7a735d81_fdd1_4976_a1f6_637e715cab2a {
            get {
                return ResourceManager.GetString("7a735d81-fdd1-4976-a1f6-637e715cab2a", resourceCulture);
            }
        }
        
        internal static string _7a758e17_f43b_45b3_bf87_df3a41404fa6 {
            get {
                return ResourceManager.GetString("7a758e17-f43b-45b3-bf87-df3a41404fa6", resourceCulture);
            }
        }
        
        internal static string _7a7e1ddc_90b3_4d13_8321_b9974deacde9 {
            get {
                return ResourceManager.GetString("7a7e1ddc-90b3-4d13-8321-b9974deacde9", resourceCulture);
            }
        }
        
        internal static string _7a82fe8e_4bad_4734_bc3b_9366557b8b6f {
            get {
                return ResourceManager.GetString("7a82fe8e-4bad-4734-bc3b-9366557b8b6f", resourceCulture);
            }
        }
        
        internal static string _7a84f0b2_29fa_4358_b906_ed5d9b02e3f1 {
            get {
                return ResourceManager.GetString("7a84f0b2-29fa-4358-b906-ed5d9b02e3f1", resourceCulture);
            }
        }
        
        internal static string _7a851d22_c502_43fc_b9cd_6cb016bf7e0e {
            get {
                return ResourceManager.GetString("7a851d22-c502-43fc-b9cd-6cb016bf7e0e", resourceCulture);
            }
        }
        
        internal static string _7a8a4cfc_c359_4454_8aca_5b950ba8270b {
            get {
                return ResourceManager.GetString("7a8a4cfc-c359-4454-8aca-5b950ba8270b", resourceCulture);
            }
        }
        
        internal static string _7a99a9c3_e8ab_4426_8723_1399212356bd {
            get {
                return ResourceManager.GetString("7a99a9c3-e8ab-4426-8723-1399212356bd", resourceCulture);
            }
        }
        
        internal static string _7a9f2cb7_6f33_4e7a_a433_b2e884cd6fde {
            get {
                return ResourceManager.GetString("7a9f2cb7-6f33-4e7a-a433-b2e884cd6fde", resourceCulture);
            }
        }
        
        internal static string _7aa71957_8165_4b2e_ac84_cb2e2c595b6f {
            get {
                return ResourceManager.GetString("7aa71957-8165-4b2e-ac84-cb2e2c595b6f", resourceCulture);
            }
        }
        
        internal static string _7aabbdcd_1e67_4a7f_947c_9e2ef14ff07a {
            get {
                return ResourceManager.GetString("7aabbdcd-1e67-4a7f-947c-9e2ef14ff07a", resourceCulture);
            }
        }
        
        internal static string _7ab009f0_3b85_4bf7_9485_0f1758b068c5 {
            get {
                return ResourceManager.GetString("7ab009f0-3b85-4bf7-9485-0f1758b068c5", resourceCulture);
            }
        }
        
        internal static string _7ab60b4d_b265_47e6_bf38_7d716d12f68b {
            get {
                return ResourceManager.GetString("7ab60b4d-b265-47e6-bf38-7d716d12f68b", resourceCulture);
            }
        }
        
        internal static string _7ab69af8_17ee_4347_ab01_1d5cec96dbc7 {
            get {
                return ResourceManager.GetString("7ab69af8-17ee-4347-ab01-1d5cec96dbc7", resourceCulture);
            }
        }
        
        internal static string _7ab854a7_6026_4589_972f_998e6d974b01 {
            get {
                return ResourceManager.GetString("7ab854a7-6026-4589-972f-998e6d974b01", resourceCulture);
            }
        }
        
        internal static string _7abcab6e_f6a0_4bff_a833_9a71f6448173 {
            get {
                return ResourceManager.GetString("7abcab6e-f6a0-4bff-a833-9a71f6448173", resourceCulture);
            }
        }
        
        internal static string _7abebab8_5f57_4a39_8817_91d3f07c7616 {
            get {
                return ResourceManager.GetString("7abebab8-5f57-4a39-8817-91d3f07c7616", resourceCulture);
            }
        }
        
        internal static string _7ac0c0b6_9cb8_4540_91ec_f651dae863e3 {
            get {
                return ResourceManager.GetString("7ac0c0b6-9cb8-4540-91ec-f651dae863e3", resourceCulture);
            }
        }
        
        internal static string _7ac7dcf8_c37e_4728_be7c_f97847418a15 {
            get {
                return ResourceManager.GetString("7ac7dcf8-c37e-4728-be7c-f97847418a15", resourceCulture);
            }
        }
        
        internal static string _7ad55acf_7268_4bab_99b6_edcc91e353f2 {
            get {
                return ResourceManager.GetString("7ad55acf-7268-4bab-99b6-edcc91e353f2", resourceCulture);
            }
        }
        
        internal static string _7ad805d7_5720_4f5c_b592_db1972913bcf {
            get {
                return ResourceManager.GetString("7ad805d7-5720-4f5c-b592-db1972913bcf", resourceCulture);
            }
        }
        
        internal static string _7ae523c7_aedd_4100_9374_b4aea94dd220 {
            get {
                return ResourceManager.GetString("7ae523c7-aedd-4100-9374-b4aea94dd220", resourceCulture);
            }
        }
        
        internal static string _7ae85afd_b989_4440_ac3c_541a3b1968c7 {
            get {
                return ResourceManager.GetString("7ae85afd-b989-4440-ac3c-541a3b1968c7", resourceCulture);
            }
        }
        
        internal static string _7aee590a_fa1a_4b17_b53d_d1c9fc9573df {
            get {
                return ResourceManager.GetString("7aee590a-fa1a-4b17-b53d-d1c9fc9573df", resourceCulture);
            }
        }
        
        internal static string _7af6e839_46ee_459c_9ef4_b49880161395 {
            get {
                return ResourceManager.GetString("7af6e839-46ee-459c-9ef4-b49880161395", resourceCulture);
            }
        }
        
        internal static string _7b002e72_856c_468f_a009_a123fd716ead {
            get {
                return ResourceManager.GetString("7b002e72-856c-468f-a009-a123fd716ead", resourceCulture);
            }
        }
        
        internal static string _7b040788_8b15_498a_a9c7_28193f56c0b4 {
            get {
                return ResourceManager.GetString("7b040788-8b15-498a-a9c7-28193f56c0b4", resourceCulture);
            }
        }
        
        internal static string _7b12f312_61e9_4a6d_81fd_23a83637bbd3 {
            get {
                return ResourceManager.GetString("7b12f312-61e9-4a6d-81fd-23a83637bbd3", resourceCulture);
            }
        }
        
        internal static string _7b17687e_4ff5_44b8_b758_fac1faca150d {
            get {
                return ResourceManager.GetString("7b17687e-4ff5-44b8-b758-fac1faca150d", resourceCulture);
            }
        }
        
        internal static string _7b1d70cb_aaa1_4fce_a226_c526dd2abfc9 {
            get {
                return ResourceManager.GetString("7b1d70cb-aaa1-4fce-a226-c526dd2abfc9", resourceCulture);
            }
        }
        
        internal static string _7b202231_bead_4157_8945_9151b88e1f7d {
            get {
                return ResourceManager.GetString("7b202231-bead-4157-8945-9151b88e1f7d", resourceCulture);
            }
        }
        
        internal static string _7b21e2e7_730d_41aa_9b32_8c3c00d6d6cb {
            get {
                return ResourceManager.GetString("7b21e2e7-730d-41aa-9b32-8c3c00d6d6cb", resourceCulture);
            }
        }
        
        internal static string _7b263565_f143_477a_810f_a89b65474619 {
            get {
                return ResourceManager.GetString("7b263565-f143-477a-810f-a89b65474619", resourceCulture);
            }
        }
        
        internal static string _7b2d6f52_8b17_4b32_a8d6_58ead8f7b2e5 {
            get {
                return ResourceManager.GetString("7b2d6f52-8b17-4b32-a8d6-58ead8f7b2e5", resourceCulture);
            }
        }
        
        internal static string _7b3ccf8e_338e_4813_9d06_01d87a4652cc {
            get {
                return ResourceManager.GetString("7b3ccf8e-338e-4813-9d06-01d87a4652cc", resourceCulture);
            }
        }
        
        internal static string _7b45bf0b_ad49_4af8_ba4e_1a05a1fde3bd {
            get {
                return ResourceManager.GetString("7b45bf0b-ad49-4af8-ba4e-1a05a1fde3bd", resourceCulture);
            }
        }
        
        internal static string _7b4da686_737c_4acc_9635_07e9b155ba50 {
            get {
                return ResourceManager.GetString("7b4da686-737c-4acc-9635-07e9b155ba50", resourceCulture);
            }
        }
        
        internal static string _7b55717c_dce6_40b2_84e3_a5b398a4994c {
            get {
                return ResourceManager.GetString("7b55717c-dce6-40b2-84e3-a5b398a4994c", resourceCulture);
            }
        }
        
        internal static string _7b5607ca_a22b_4e9d_88f1_1513293c0eb6 {
            get {
                return ResourceManager.GetString("7b5607ca-a22b-4e9d-88f1-1513293c0eb6", resourceCulture);
            }
        }
        
        internal static string _7b617c81_fc1f_4497_9882_79733a17aabb {
            get {
                return ResourceManager.GetString("7b617c81-fc1f-4497-9882-79733a17aabb", resourceCulture);
            }
        }
        
        internal static string _7b64f753_324e_4a59_9179_c457e735db6a {
            get {
                return ResourceManager.GetString("7b64f753-324e-4a59-9179-c457e735db6a", resourceCulture);
            }
        }
        
        internal static string _7b67b703_dda4_42fd_b2b3_faee2792c4d2 {
            get {
                return ResourceManager.GetString("7b67b703-dda4-42fd-b2b3-faee2792c4d2", resourceCulture);
            }
        }
        
        internal static string _7b77e02d_fff1_4e6a_af22_d04d3ca9334c {
            get {
                return ResourceManager.GetString("7b77e02d-fff1-4e6a-af22-d04d3ca9334c", resourceCulture);
            }
        }
        
        internal static string _7b7f9bf3_2470_4a37_a767_f9cb08e87569 {
            get {
                return ResourceManager.GetString("7b7f9bf3-2470-4a37-a767-f9cb08e87569", resourceCulture);
            }
        }
        
        internal static string _7b8383f8_12b5_4f14_bfa5_3631cf0bb02e {
            get {
                return ResourceManager.GetString("7b8383f8-12b5-4f14-bfa5-3631cf0bb02e", resourceCulture);
            }
        }
        
        internal static string _7b929ca3_65c3_4a69_bcd5_7e5ccdba281f {
            get {
                return ResourceManager.GetString("7b929ca3-65c3-4a69-bcd5-7e5ccdba281f", resourceCulture);
            }
        }
        
        internal static string _7b946a44_3125_400c_ac1a_f06533416dff {
            get {
                return ResourceManager.GetString("7b946a44-3125-400c-ac1a-f06533416dff", resourceCulture);
            }
        }
        
        internal static string _7b9a5dfc_5301_4884_82f0_619fa6251566 {
            get {
                return ResourceManager.GetString("7b9a5dfc-5301-4884-82f0-619fa6251566", resourceCulture);
            }
        }
        
        internal static string _7bab0696_f073_4428_9e10_359dcbeea56e {
            get {
                return ResourceManager.GetString("7bab0696-f073-4428-9e10-359dcbeea56e", resourceCulture);
            }
        }
        
        internal static string _7babe52d_b3b1_4b46_a535_bebf8a407428 {
            get {
                return ResourceManager.GetString("7babe52d-b3b1-4b46-a535-bebf8a407428", resourceCulture);
            }
        }
        
        internal static string _7baea8b7_2c86_4444_be82_9ad4fc6f58e8 {
            get {
                return ResourceManager.GetString("7baea8b7-2c86-4444-be82-9ad4fc6f58e8", resourceCulture);
            }
        }
        
        internal static string _7bb1f967_1b28_4d54_b758_15c040a8b52c {
            get {
                return ResourceManager.GetString("7bb1f967-1b28-4d54-b758-15c040a8b52c", resourceCulture);
            }
        }
        
        internal static string _7bb26ca7_7343_473b_8def_555b3ddbe7f6 {
            get {
                return ResourceManager.GetString("7bb26ca7-7343-473b-8def-555b3ddbe7f6", resourceCulture);
            }
        }
        
        internal static string _7bbfc56d_28d7_4bf9_8bba_487aa0394115 {
            get {
                return ResourceManager.GetString("7bbfc56d-28d7-4bf9-8bba-487aa0394115", resourceCulture);
            }
        }
        
        internal static string _7bbfd975_2bc4_40df_83f5_595329d9fdb1 {
            get {
                return ResourceManager.GetString("7bbfd975-2bc4-40df-83f5-595329d9fdb1", resourceCulture);
            }
        }
        
        internal static string _7bd26246_5c9f_442c_9b57_aaffd71bf04b {
            get {
                return ResourceManager.GetString("7bd26246-5c9f-442c-9b57-aaffd71bf04b", resourceCulture);
            }
        }
        
        internal static string _7bd45af4_f07b_425c_99d0_f838c1304d43 {
            get {
                return ResourceManager.GetString("7bd45af4-f07b-425c-99d0-f838c1304d43", resourceCulture);
            }
        }
        
        internal static string _7bda83f0_312d_45b5_b87a_d44b80a809d3 {
            get {
                return ResourceManager.GetString("7bda83f0-312d-45b5-b87a-d44b80a809d3", resourceCulture);
            }
        }
        
        internal static string _7bde7485_bdd5_41cf_b16b_8e6c8f8605fa {
            get {
                return ResourceManager.GetString("7bde7485-bdd5-41cf-b16b-8e6c8f8605fa", resourceCulture);
            }
        }
        
        internal static string _7be4d377_7937_48b0_b6e7_dbef00ca680e {
            get {
                return ResourceManager.GetString("7be4d377-7937-48b0-b6e7-dbef00ca680e", resourceCulture);
            }
        }
        
        internal static string _7c0b0e35_751c_47ad_8b12_81a46312880b {
            get {
                return ResourceManager.GetString("7c0b0e35-751c-47ad-8b12-81a46312880b", resourceCulture);
            }
        }
        
        internal static string _7c0bf415_1ee9_4c20_aa62_8bde571f15fd {
            get {
                return ResourceManager.GetString("7c0bf415-1ee9-4c20-aa62-8bde571f15fd", resourceCulture);
            }
        }
        
        internal static string _7c0f34b6_1c63_4adb_8450_7e53cdd53624 {
            get {
                return ResourceManager.GetString("7c0f34b6-1c63-4adb-8450-7e53cdd53624", resourceCulture);
            }
        }
        
        internal static string _7c11c0f5_3481_4da7_a810_41e0af325f18 {
            get {
                return ResourceManager.GetString("7c11c0f5-3481-4da7-a810-41e0af325f18", resourceCulture);
            }
        }
        
        internal static string _7c11da9c_3a2c_4fb1_9bbb_0d65b3395adf {
            get {
                return ResourceManager.GetString("7c11da9c-3a2c-4fb1-9bbb-0d65b3395adf", resourceCulture);
            }
        }
        
        internal static string _7c12b331_ab09_4ee5_b326_404bf2905f1c {
            get {
                return ResourceManager.GetString("7c12b331-ab09-4ee5-b326-404bf2905f1c", resourceCulture);
            }
        }
        
        internal static string _7c1591ff_b3cf_42b4_bcb3_ce3761fc07ca {
            get {
                return ResourceManager.GetString("7c1591ff-b3cf-42b4-bcb3-ce3761fc07ca", resourceCulture);
            }
        }
        
        internal static string _7c182e9c_f7bc_488a_a1af_8ee17778e01d {
            get {
                return ResourceManager.GetString("7c182e9c-f7bc-488a-a1af-8ee17778e01d", resourceCulture);
            }
        }
        
        internal static string _7c189335_0dc5_4f4d_a8b3_dd79f156f30a {
            get {
                return ResourceManager.GetString("7c189335-0dc5-4f4d-a8b3-dd79f156f30a", resourceCulture);
            }
        }
        
        internal static string _7c1ab5b2_3a80_4d46_9b77_3ebf07c46d13 {
            get {
                return ResourceManager.GetString("7c1ab5b2-3a80-4d46-9b77-3ebf07c46d13", resourceCulture);
            }
        }
        
        internal static string _7c1b47ac_352f_4d00_ad7c_f543b5197da0 {
            get {
                return ResourceManager.GetString("7c1b47ac-352f-4d00-ad7c-f543b5197da0", resourceCulture);
            }
        }
        
        internal static string _7c1cfa76_14ec_4226_ac50_15773bfe5702 {
            get {
                return ResourceManager.GetString("7c1cfa76-14ec-4226-ac50-15773bfe5702", resourceCulture);
            }
        }
        
        internal static string _7c29465a_69dd_46b6_b81d_739764c3e76e {
            get {
                return ResourceManager.GetString("7c29465a-69dd-46b6-b81d-739764c3e76e", resourceCulture);
            }
        }
        
        internal static string _7c2d5a15_8e93_4f08_9148_5d929d545aa6 {
            get {
                return ResourceManager.GetString("7c2d5a15-8e93-4f08-9148-5d929d545aa6", resourceCulture);
            }
        }
        
        internal static string _7c3cbe28_8881_4d8b_b8d8_7b879684104d {
            get {
                return ResourceManager.GetString("7c3cbe28-8881-4d8b-b8d8-7b879684104d", resourceCulture);
            }
        }
        
        internal static string _7c44f616_1b68_42c1_b068_7f145fc57bd5 {
            get {
                return ResourceManager.GetString("7c44f616-1b68-42c1-b068-7f145fc57bd5", resourceCulture);
            }
        }
        
        internal static string _7c471740_1726_4ba6_8906_f3a1b5e239a8 {
            get {
                return ResourceManager.GetString("7c471740-1726-4ba6-8906-f3a1b5e239a8", resourceCulture);
            }
        }
        
        internal static string _7c5413bd_2abd_4f91_8555_1692beb1f601 {
            get {
                return ResourceManager.GetString("7c5413bd-2abd-4f91-8555-1692beb1f601", resourceCulture);
            }
        }
        
        internal static string _7c5cf5cf_3ca0_4656_844e_cb5298f2d5ea {
            get {
                return ResourceManager.GetString("7c5cf5cf-3ca0-4656-844e-cb5298f2d5ea", resourceCulture);
            }
        }
        
        internal static string _7c5cfc50_6f3e_4f5f_b9bb_ee72ce275c6c {
            get {
                return ResourceManager.GetString("7c5cfc50-6f3e-4f5f-b9bb-ee72ce275c6c", resourceCulture);
            }
        }
        
        internal static string _7c6ad01d_48b8_447b_8896_578bc5189602 {
            get {
                return ResourceManager.GetString("7c6ad01d-48b8-447b-8896-578bc5189602", resourceCulture);
            }
        }
        
        internal static string _7c700fe2_e3ca_421c_8b72_8f3ec25a3a55 {
            get {
                return ResourceManager.GetString("7c700fe2-e3ca-421c-8b72-8f3ec25a3a55", resourceCulture);
            }
        }
        
        internal static string _7c715c46_3b26_402d_bf7e_c989a68b3227 {
            get {
                return ResourceManager.GetString("7c715c46-3b26-402d-bf7e-c989a68b3227", resourceCulture);
            }
        }
        
        internal static string _7c78f67c_f268_4abf_8eaa_be9460e8fa21 {
            get {
                return ResourceManager.GetString("7c78f67c-f268-4abf-8eaa-be9460e8fa21", resourceCulture);
            }
        }
        
        internal static string _7c8228a0_ab15_46fb_b875_73ccda1c5811 {
            get {
                return ResourceManager.GetString("7c8228a0-ab15-46fb-b875-73ccda1c5811", resourceCulture);
            }
        }
        
        internal static string _7c8621d1_cb3a_4e42_8028_81fb4a0397bb {
            get {
                return ResourceManager.GetString("7c8621d1-cb3a-4e42-8028-81fb4a0397bb", resourceCulture);
            }
        }
        
        internal static string _7c997aa3_7fab_4312_8600_b06be2aad038 {
            get {
                return ResourceManager.GetString("7c997aa3-7fab-4312-8600-b06be2aad038", resourceCulture);
            }
        }
        
        internal static string _7c9eb39e_dc4d_4700_b411_a4f41be401f6 {
            get {
                return ResourceManager.GetString("7c9eb39e-dc4d-4700-b411-a4f41be401f6", resourceCulture);
            }
        }
        
        internal static string _7ca32fbf_4a0b_489e_b0e2_daf3db66511e {
            get {
                return ResourceManager.GetString("7ca32fbf-4a0b-489e-b0e2-daf3db66511e", resourceCulture);
            }
        }
        
        internal static string _7ca9236b_94c7_42ab_a2b6_a479e73297a7 {
            get {
                return ResourceManager.GetString("7ca9236b-94c7-42ab-a2b6-a479e73297a7", resourceCulture);
            }
        }
        
        internal static string _7cab9c0f_4ae1_49dc_883f_d67c3600bbca {
            get {
                return ResourceManager.GetString("7cab9c0f-4ae1-49dc-883f-d67c3600bbca", resourceCulture);
            }
        }
        
        internal static string _7cac91e6_4e35_45fa_a5f4_bc59bab714aa {
            get {
                return ResourceManager.GetString("7cac91e6-4e35-45fa-a5f4-bc59bab714aa", resourceCulture);
            }
        }
        
        internal static string _7cb95494_7d97_497e_ba3f_e5a33b3f49b2 {
            get {
                return ResourceManager.GetString("7cb95494-7d97-497e-ba3f-e5a33b3f49b2", resourceCulture);
            }
        }
        
        internal static string _7cbaa086_4139_40b5_8011_58bbd830cc2b {
            get {
                return ResourceManager.GetString("7cbaa086-4139-40b5-8011-58bbd830cc2b", resourceCulture);
            }
        }
        
        internal static string _7cd814da_eb65_4997_ad25_9309e519ad2f {
            get {
                return ResourceManager.GetString("7cd814da-eb65-4997-ad25-9309e519ad2f", resourceCulture);
            }
        }
        
        internal static string _7cdb415d_736e_4c12_adec_3f9a2c9a16f3 {
            get {
                return ResourceManager.GetString("7cdb415d-736e-4c12-adec-3f9a2c9a16f3", resourceCulture);
            }
        }
        
        internal static string _7ce2f222_055a_47bb_8c0c_6dcb22b76113 {
            get {
                return ResourceManager.GetString("7ce2f222-055a-47bb-8c0c-6dcb22b76113", resourceCulture);
            }
        }
        
        internal static string _7cfc13ca_efb8_48c3_af64_fe1e492f118c {
            get {
                return ResourceManager.GetString("7cfc13ca-efb8-48c3-af64-fe1e492f118c", resourceCulture);
            }
        }
        
        internal static string _7d10e9fe_e94c_4efa_8850_3d32ce8d9f1a {
            get {
                return ResourceManager.GetString("7d10e9fe-e94c-4efa-8850-3d32ce8d9f1a", resourceCulture);
            }
        }
        
        internal static string _7d1124f0_f63f_4de7_86e4_dc0b6b6b1ef6 {
            get {
                return ResourceManager.GetString("7d1124f0-f63f-4de7-86e4-dc0b6b6b1ef6", resourceCulture);
            }
        }
        
        internal static string _7d124f24_50a2_479c_b030_b12c3073ab6b {
            get {
                return ResourceManager.GetString("7d124f24-50a2-479c-b030-b12c3073ab6b", resourceCulture);
            }
        }
        
        internal static string _7d1e8d11_903a_4112_a8b8_805862904d73 {
            get {
                return ResourceManager.GetString("7d1e8d11-903a-4112-a8b8-805862904d73", resourceCulture);
            }
        }
        
        internal static string _7d1faf36_489e_4257_8bbc_e5238b03e062 {
            get {
                return ResourceManager.GetString("7d1faf36-489e-4257-8bbc-e5238b03e062", resourceCulture);
            }
        }
        
        internal static string _7d233ce1_e89f_4d7f_af09_078b27b338fe {
            get {
                return ResourceManager.GetString("7d233ce1-e89f-4d7f-af09-078b27b338fe", resourceCulture);
            }
        }
        
        internal static string _7d29b364_9d6d_48bc_8bb3_13f38f3b0f38 {
            get {
                return ResourceManager.GetString("7d29b364-9d6d-48bc-8bb3-13f38f3b0f38", resourceCulture);
            }
        }
        
        internal static string _7d35a3a3_f998_4226_8d3c_bd7ae9805774 {
            get {
                return ResourceManager.GetString("7d35a3a3-f998-4226-8d3c-bd7ae9805774", resourceCulture);
            }
        }
        
        internal static string _7d377907_0559_4df8_8f2a_4807a80a23d1 {
            get {
                return ResourceManager.GetString("7d377907-0559-4df8-8f2a-4807a80a23d1", resourceCulture);
            }
        }
        
        internal static string _7d3a88cb_d81a_4be7_a538_118099ec1e0c {
            get {
                return ResourceManager.GetString("7d3a88cb-d81a-4be7-a538-118099ec1e0c", resourceCulture);
            }
        }
        
        internal static string _7d3d839e_3db4_4a28_8a10_00e40489f021 {
            get {
                return ResourceManager.GetString("7d3d839e-3db4-4a28-8a10-00e40489f021", resourceCulture);
            }
        }
        
        internal static string _7d44fdfb_9672_4f16_b958_a6f8635657ce {
            get {
                return ResourceManager.GetString("7d44fdfb-9672-4f16-b958-a6f8635657ce", resourceCulture);
            }
        }
        
        internal static string _7d49bd30_1fd8_4a56_aa11_4139024ee148 {
            get {
                return ResourceManager.GetString("7d49bd30-1fd8-4a56-aa11-4139024ee148", resourceCulture);
            }
        }
        
        internal static string _7d4f71e1_a312_40d5_b8c3_5b7e933ef316 {
            get {
                return ResourceManager.GetString("7d4f71e1-a312-40d5-b8c3-5b7e933ef316", resourceCulture);
            }
        }
        
        internal static string _7d57347c_1fce_4c52_aaf0_71917f24d912 {
            get {
                return ResourceManager.GetString("7d57347c-1fce-4c52-aaf0-71917f24d912", resourceCulture);
            }
        }
        
        internal static string _7d5ae365_441c_42f1_8ae7_5dba3635cb02 {
            get {
                return ResourceManager.GetString("7d5ae365-441c-42f1-8ae7-5dba3635cb02", resourceCulture);
            }
        }
        
        internal static string _7d63f227_4579_43b7_9022_0f19bc754218 {
            get {
                return ResourceManager.GetString("7d63f227-4579-43b7-9022-0f19bc754218", resourceCulture);
            }
        }
        
        internal static string _7d6b53c5_8a8e_45a8_bbba_ea07d5acc423 {
            get {
                return ResourceManager.GetString("7d6b53c5-8a8e-45a8-bbba-ea07d5acc423", resourceCulture);
            }
        }
        
        internal static string _7d7011b6_7005_4b2f_860a_0b00d7f45921 {
            get {
                return ResourceManager.GetString("7d7011b6-7005-4b2f-860a-0b00d7f45921", resourceCulture);
            }
        }
        
        internal static string _7d702eae_9b3b_40c4_b373_57a8cb08e684 {
            get {
                return ResourceManager.GetString("7d702eae-9b3b-40c4-b373-57a8cb08e684", resourceCulture);
            }
        }
        
        internal static string _7d75947c_3c35_4b01_b7bb_40f21f36f31f {
            get {
                return ResourceManager.GetString("7d75947c-3c35-4b01-b7bb-40f21f36f31f", resourceCulture);
            }
        }
        
        internal static string _7d7886b7_b1e1_447e_87d4_eea7ab2a4391 {
            get {
                return ResourceManager.GetString("7d7886b7-b1e1-447e-87d4-eea7ab2a4391", resourceCulture);
            }
        }
        
        internal static string _7d8152ec_6d9b_4a33_9506_4abca77a53d8 {
            get {
                return ResourceManager.GetString("7d8152ec-6d9b-4a33-9506-4abca77a53d8", resourceCulture);
            }
        }
        
        internal static string _7d82abda_67a0_4eac_a5c7_292dae3d1ecf {
            get {
                return ResourceManager.GetString("7d82abda-67a0-4eac-a5c7-292dae3d1ecf", resourceCulture);
            }
        }
        
        internal static string _7d97f5e8_a2e5_4b08_8221_06117028dc91 {
            get {
                return ResourceManager.GetString("7d97f5e8-a2e5-4b08-8221-06117028dc91", resourceCulture);
            }
        }
        
        internal static string _7dad3553_c0bb_4bba_b5cb_824452d89536 {
            get {
                return ResourceManager.GetString("7dad3553-c0bb-4bba-b5cb-824452d89536", resourceCulture);
            }
        }
        
        internal static string _7db2996b_03c7_4165_bcc2_c84ba5b4fc7c {
            get {
                return ResourceManager.GetString("7db2996b-03c7-4165-bcc2-c84ba5b4fc7c", resourceCulture);
            }
        }
        
        internal static string _7dbf95bd_4432_4d10_8c65_6ea3b8479d1e {
            get {
                return ResourceManager.GetString("7dbf95bd-4432-4d10-8c65-6ea3b8479d1e", resourceCulture);
            }
        }
        
        internal static string _7dc130fa_c04c_485a_9f6a_3fdd3dfb9b82 {
            get {
                return ResourceManager.GetString("7dc130fa-c04c-485a-9f6a-3fdd3dfb9b82", resourceCulture);
            }
        }
        
        internal static string _7dc2001f_7f7b_4bcf_94c3_26f27304e63d {
            get {
                return ResourceManager.GetString("7dc2001f-7f7b-4bcf-94c3-26f27304e63d", resourceCulture);
            }
        }
        
        internal static string _7dc3dce3_4d6d_4da0_b52a_ebf0ebedd2ad {
            get {
                return ResourceManager.GetString("7dc3dce3-4d6d-4da0-b52a-ebf0ebedd2ad", resourceCulture);
            }
        }
    }
}
