namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string a57aecfc_3d87_4620_a083_a8cfb8043d6b {
            get {
                return ResourceManager.GetString("a57aecfc-3d87-4620-a083-a8cfb8043d6b", resourceCulture);
            }
        }
        
        internal static string a58312b8_b59a_492d_b65d_2a04fc39553f {
            get {
                return ResourceManager.GetString("a58312b8-b59a-492d-b65d-2a04fc39553f", resourceCulture);
            }
        }
        
        internal static string a58b9938_3e09_4ef5_891f_acf167885edc {
            get {
                return ResourceManager.GetString("a58b9938-3e09-4ef5-891f-acf167885edc", resourceCulture);
            }
        }
        
        internal static string a58d832d_b67b_44c6_8f10_5cbf9a955f4a {
            get {
                return ResourceManager.GetString("a58d832d-b67b-44c6-8f10-5cbf9a955f4a", resourceCulture);
            }
        }
        
        internal static string a5ac7d96_b543_4065_b018_42767c86a932 {
            get {
                return ResourceManager.GetString("a5ac7d96-b543-4065-b018-42767c86a932", resourceCulture);
            }
        }
        
        internal static string a5b4e921_383e_44b5_b4e1_d07e720ca20e {
            get {
                return ResourceManager.GetString("a5b4e921-383e-44b5-b4e1-d07e720ca20e", resourceCulture);
            }
        }
        
        internal static string a5b55bfb_3c96_48e4_bc4d_8af057594cd2 {
            get {
                return ResourceManager.GetString("a5b55bfb-3c96-48e4-bc4d-8af057594cd2", resourceCulture);
            }
        }
        
        internal static string a5bd4944_b99c_4e45_a024_a689cd31b042 {
            get {
                return ResourceManager.GetString("a5bd4944-b99c-4e45-a024-a689cd31b042", resourceCulture);
            }
        }
        
        internal static string a5cbe4f5_c05e_4950_a87c_ca37da69a77f {
            get {
                return ResourceManager.GetString("a5cbe4f5-c05e-4950-a87c-ca37da69a77f", resourceCulture);
            }
        }
        
        internal static string a5ccab31_3175_4795_969d_0d2776e73990 {
            get {
                return ResourceManager.GetString("a5ccab31-3175-4795-969d-0d2776e73990", resourceCulture);
            }
        }
        
        internal static string a5d61115_bf5f_404e_81f4_c3f9eb58a7a0 {
            get {
                return ResourceManager.GetString("a5d61115-bf5f-404e-81f4-c3f9eb58a7a0", resourceCulture);
            }
        }
        
        internal static string a5f42465_cfdc_4995_b666_2e27d1240c15 {
            get {
                return ResourceManager.GetString("a5f42465-cfdc-4995-b666-2e27d1240c15", resourceCulture);
            }
        }
        
        internal static string a606e3a4_23fd_448e_85f1_b9d47255c146 {
            get {
                return ResourceManager.GetString("a606e3a4-23fd-448e-85f1-b9d47255c146", resourceCulture);
            }
        }
        
        internal static string a60a9e06_849d_4190_b4a5_15fb64a368cc {
            get {
                return ResourceManager.GetString("a60a9e06-849d-4190-b4a5-15fb64a368cc", resourceCulture);
            }
        }
        
        internal static string a6146baa_ee88_4958_8675_c465d4d11cb4 {
            get {
                return ResourceManager.GetString("a6146baa-ee88-4958-8675-c465d4d11cb4", resourceCulture);
            }
        }
        
        internal static string a61dfa4c_e8db_4c62_9de8_98ff45fa9475 {
            get {
                return ResourceManager.GetString("a61dfa4c-e8db-4c62-9de8-98ff45fa9475", resourceCulture);
            }
        }
        
        internal static string a6277d8c_980c_4391_a72c_0987210d7ac7 {
            get {
                return ResourceManager.GetString("a6277d8c-980c-4391-a72c-0987210d7ac7", resourceCulture);
            }
        }
        
        internal static string a62c4b0b_08bd_4b6d_a518_80297781c2a9 {
            get {
                return ResourceManager.GetString("a62c4b0b-08bd-4b6d-a518-80297781c2a9", resourceCulture);
            }
        }
        
        internal static string a62f9871_1515_489a_8b2a_e4826f452552 {
            get {
                return ResourceManager.GetString("a62f9871-1515-489a-8b2a-e4826f452552", resourceCulture);
            }
        }
        
        internal static string a63926d1_db10_4d40_b6fe_3bf03b9429d2 {
            get {
                return ResourceManager.GetString("a63926d1-db10-4d40-b6fe-3bf03b9429d2", resourceCulture);
            }
        }
        
        internal static string a64a4a0e_e2e2_45fa_ba09_7cd78f34c9de {
            get {
                return ResourceManager.GetString("a64a4a0e-e2e2-45fa-ba09-7cd78f34c9de", resourceCulture);
            }
        }
        
        internal static string a64c8b2b_dc77_4372_bfe3_2d7ce5868acc {
            get {
                return ResourceManager.GetString("a64c8b2b-dc77-4372-bfe3-2d7ce5868acc", resourceCulture);
            }
        }
        
        internal static string a656a931_df3e_4b32_ac5e_aabf87f7799b {
            get {
                return ResourceManager.GetString("a656a931-df3e-4b32-ac5e-aabf87f7799b", resourceCulture);
            }
        }
        
        internal static string a65817d5_d832_43ef_9873_273414393b22 {
            get {
                return ResourceManager.GetString("a65817d5-d832-43ef-9873-273414393b22", resourceCulture);
            }
        }
        
        internal static string a65891db_2d75_4014_b57b_56861ade0151 {
            get {
                return ResourceManager.GetString("a65891db-2d75-4014-b57b-56861ade0151", resourceCulture);
            }
        }
        
        internal static string a65a1efd_d041_4d2c_a72d_38f5a6b850e4 {
            get {
                return ResourceManager.GetString("a65a1efd-d041-4d2c-a72d-38f5a6b850e4", resourceCulture);
            }
        }
        
        internal static string a65f54d9_8086_47bf_8613_16a54acee986 {
            get {
                return ResourceManager.GetString("a65f54d9-8086-47bf-8613-16a54acee986", resourceCulture);
            }
        }
        
        internal static string a6612019_b198_4008_bf7e_11bb33b15b9a {
            get {
                return ResourceManager.GetString("a6612019-b198-4008-bf7e-11bb33b15b9a", resourceCulture);
            }
        }
        
        internal static string a66b90ce_b881_496f_b6f2_9b6dcf912ce1 {
            get {
                return ResourceManager.GetString("a66b90ce-b881-496f-b6f2-9b6dcf912ce1", resourceCulture);
            }
        }
        
        internal static string a672f578_7751_459c_997c_7db5434ee81b {
            get {
                return ResourceManager.GetString("a672f578-7751-459c-997c-7db5434ee81b", resourceCulture);
            }
        }
        
        internal static string a67367ab_c167_4f8b_a574_d2d20d48146f {
            get {
                return ResourceManager.GetString("a67367ab-c167-4f8b-a574-d2d20d48146f", resourceCulture);
            }
        }
        
        internal static string a67c5084_149a_41e6_b2c0_49778858b2dc {
            get {
                return ResourceManager.GetString("a67c5084-149a-41e6-b2c0-49778858b2dc", resourceCulture);
            }
        }
        
        internal static string a6831873_6486_4d6b_909a_8afbb9fb3e1e {
            get {
                return ResourceManager.GetString("a6831873-6486-4d6b-909a-8afbb9fb3e1e", resourceCulture);
            }
        }
        
        internal static string a69028f5_e8d2_419e_84f8_1aaa5e4afd6b {
            get {
                return ResourceManager.GetString("a69028f5-e8d2-419e-84f8-1aaa5e4afd6b", resourceCulture);
            }
        }
        
        internal static string a697e3b8_c5f4_4511_960a_3a2cd09419ad {
            get {
                return ResourceManager.GetString("a697e3b8-c5f4-4511-960a-3a2cd09419ad", resourceCulture);
            }
        }
        
        internal static string a698b9d1_8970_4781_951b_91c888c8d6fd {
            get {
                return ResourceManager.GetString("a698b9d1-8970-4781-951b-91c888c8d6fd", resourceCulture);
            }
        }
        
        internal static string a69a8af3_bb70_472e_a6f8_4d41105eeedf {
            get {
                return ResourceManager.GetString("a69a8af3-bb70-472e-a6f8-4d41105eeedf", resourceCulture);
            }
        }
        
        internal static string a6b2187f_80a0_4908_b74d_0081d7d93f84 {
            get {
                return ResourceManager.GetString("a6b2187f-80a0-4908-b74d-0081d7d93f84", resourceCulture);
            }
        }
        
        internal static string a6b5164d_f2c4_4975_b0c8_91474cf08e7d {
            get {
                return ResourceManager.GetString("a6b5164d-f2c4-4975-b0c8-91474cf08e7d", resourceCulture);
            }
        }
        
        internal static string a6bb4fff_2709_4b6d_8742_e29e014f01b1 {
            get {
                return ResourceManager.GetString("a6bb4fff-2709-4b6d-8742-e29e014f01b1", resourceCulture);
            }
        }
        
        internal static string a6cc9b33_1098_417b_b740_8b4d20dbfa0a {
            get {
                return ResourceManager.GetString("a6cc9b33-1098-417b-b740-8b4d20dbfa0a", resourceCulture);
            }
        }
        
        internal static string a6d1d681_c8ad_4d8c_98a1_77278828c127 {
            get {
                return ResourceManager.GetString("a6d1d681-c8ad-4d8c-98a1-77278828c127", resourceCulture);
            }
        }
        
        internal static string a6d2f227_3d89_48e9_b536_c3e993748fd9 {
            get {
                return ResourceManager.GetString("a6d2f227-3d89-48e9-b536-c3e993748fd9", resourceCulture);
            }
        }
        
        internal static string a6d72f3e_df99_4de6_aebe_388275976512 {
            get {
                return ResourceManager.GetString("a6d72f3e-df99-4de6-aebe-388275976512", resourceCulture);
            }
        }
        
        internal static string a6e12bea_2d66_4f86_ba63_0f71243568e7 {
            get {
                return ResourceManager.GetString("a6e12bea-2d66-4f86-ba63-0f71243568e7", resourceCulture);
            }
        }
        
        internal static string a6e667e6_523d_4f17_ba3d_b5d08294ea12 {
            get {
                return ResourceManager.GetString("a6e667e6-523d-4f17-ba3d-b5d08294ea12", resourceCulture);
            }
        }
        
        internal static string a6e6fdf3_dd5b_4c0e_88f6_85b7a6ff0609 {
            get {
                return ResourceManager.GetString("a6e6fdf3-dd5b-4c0e-88f6-85b7a6ff0609", resourceCulture);
            }
        }
        
        internal static string a6ee858a_7cb5_4f37_b9e8_452e708305b4 {
            get {
                return ResourceManager.GetString("a6ee858a-7cb5-4f37-b9e8-452e708305b4", resourceCulture);
            }
        }
        
        internal static string a6f3335f_8b73_4e0a_94ba_da91091090f2 {
            get {
                return ResourceManager.GetString("a6f3335f-8b73-4e0a-94ba-da91091090f2", resourceCulture);
            }
        }
        
        internal static string a6fe9abc_e630_4c8e_8a14_501ebd2d087b {
            get {
                return ResourceManager.GetString("a6fe9abc-e630-4c8e-8a14-501ebd2d087b", resourceCulture);
            }
        }
        
        internal static string a701adcc_3f5f_4dcc_a8bf_2aafb927c663 {
            get {
                return ResourceManager.GetString("a701adcc-3f5f-4dcc-a8bf-2aafb927c663", resourceCulture);
            }
        }
        
        internal static string a701f361_898e_4250_950f_73efc4c75b6a {
            get {
                return ResourceManager.GetString("a701f361-898e-4250-950f-73efc4c75b6a", resourceCulture);
            }
        }
        
        internal static string a71809ef_3c25_4349_96f9_a79888cff5f3 {
            get {
                return ResourceManager.GetString("a71809ef-3c25-4349-96f9-a79888cff5f3", resourceCulture);
            }
        }
        
        internal static string a71fd150_9d7a_43a8_9f8b_ba12ad2b662e {
            get {
                return ResourceManager.GetString("a71fd150-9d7a-43a8-9f8b-ba12ad2b662e", resourceCulture);
            }
        }
        
        internal static string a722bfb4_2548_475b_af87_bd587349e652 {
            get {
                return ResourceManager.GetString("a722bfb4-2548-475b-af87-bd587349e652", resourceCulture);
            }
        }
        
        internal static string a72337d5_e8cf_45c8_bef5_ea9f114af842 {
            get {
                return ResourceManager.GetString("a72337d5-e8cf-45c8-bef5-ea9f114af842", resourceCulture);
            }
        }
        
        internal static string a73ccada_e49f_4981_b3ee_06117ab77200 {
            get {
                return ResourceManager.GetString("a73ccada-e49f-4981-b3ee-06117ab77200", resourceCulture);
            }
        }
        
        internal static string a74831e4_5e53_40c5_bc44_a397565c48e8 {
            get {
                return ResourceManager.GetString("a74831e4-5e53-40c5-bc44-a397565c48e8", resourceCulture);
            }
        }
        
        internal static string a74c31e2_af18_4e04_afdd_595bf8e3279b {
            get {
                return ResourceManager.GetString("a74c31e2-af18-4e04-afdd-595bf8e3279b", resourceCulture);
            }
        }
        
        internal static string a75a6d84_3254_454e_9494_1141cd657653 {
            get {
                return ResourceManager.GetString("a75a6d84-3254-454e-9494-1141cd657653", resourceCulture);
            }
        }
        
        internal static string a75f6713_73ef_4669_bdb1_dc5613a4c586 {
            get {
                return ResourceManager.GetString("a75f6713-73ef-4669-bdb1-dc5613a4c586", resourceCulture);
            }
        }
        
        internal static string a762a079_69c4_4cf0_a070_b03dcace5f76 {
            get {
                return ResourceManager.GetString("a762a079-69c4-4cf0-a070-b03dcace5f76", resourceCulture);
            }
        }
        
        internal static string a7637097_efbe_4c87_a079_8a759f425ee6 {
            get {
                return ResourceManager.GetString("a7637097-efbe-4c87-a079-8a759f425ee6", resourceCulture);
            }
        }
        
        internal static string a7695282_e4ff_4efe_8d0e_b9fd28a29ec9 {
            get {
                return ResourceManager.GetString("a7695282-e4ff-4efe-8d0e-b9fd28a29ec9", resourceCulture);
            }
        }
        
        internal static string a76ebe7e_270c_4aa2_9873_f7f8f8c53e48 {
            get {
                return ResourceManager.GetString("a76ebe7e-270c-4aa2-9873-f7f8f8c53e48", resourceCulture);
            }
        }
        
        internal static string a76f0d87_ec3b_4c3a_8110_fcb737109474 {
            get {
                return ResourceManager.GetString("a76f0d87-ec3b-4c3a-8110-fcb737109474", resourceCulture);
            }
        }
        
        internal static string a774702a_f527_4cf0_9bec_5306ddd15fb0 {
            get {
                return ResourceManager.GetString("a774702a-f527-4cf0-9bec-5306ddd15fb0", resourceCulture);
            }
        }
        
        internal static string a774eebd_a0af_4602_be6b_ad4687df5c36 {
            get {
                return ResourceManager.GetString("a774eebd-a0af-4602-be6b-ad4687df5c36", resourceCulture);
            }
        }
        
        internal static string a778e4ae_e5fc_42b5_a492_45967c036b7b {
            get {
                return ResourceManager.GetString("a778e4ae-e5fc-42b5-a492-45967c036b7b", resourceCulture);
            }
        }
        
        internal static string a77a13bb_36c6_4710_bf33_335a9447c2ca {
            get {
                return ResourceManager.GetString("a77a13bb-36c6-4710-bf33-335a9447c2ca", resourceCulture);
            }
        }
        
        internal static string a77e8d09_9e01_4300_ac85_c22d5d18de11 {
            get {
                return ResourceManager.GetString("a77e8d09-9e01-4300-ac85-c22d5d18de11", resourceCulture);
            }
        }
        
        internal static string a78038c7_9a4f_47d7_b499_acfa47078733 {
            get {
                return ResourceManager.GetString("a78038c7-9a4f-47d7-b499-acfa47078733", resourceCulture);
            }
        }
        
        internal static string a780b644_9891_479d_9a7a_ef0ffa3f0dc8 {
            get {
                return ResourceManager.GetString("a780b644-9891-479d-9a7a-ef0ffa3f0dc8", resourceCulture);
            }
        }
        
        internal static string a7824142_012e_47d6_912b_26243c8bb23c {
            get {
                return ResourceManager.GetString("a7824142-012e-47d6-912b-26243c8bb23c", resourceCulture);
            }
        }
        
        internal static string a785d7ed_72f1_4011_b27c_0f588da663bd {
            get {
                return ResourceManager.GetString("a785d7ed-72f1-4011-b27c-0f588da663bd", resourceCulture);
            }
        }
        
        internal static string a785e160_1f89_4dcb_b8bd_1accc69b3461 {
            get {
                return ResourceManager.GetString("a785e160-1f89-4dcb-b8bd-1accc69b3461", resourceCulture);
            }
        }
        
        internal static string a78981b3_8341_4ad7_89ac_e907f6b8677d {
            get {
                return ResourceManager.GetString("a78981b3-8341-4ad7-89ac-e907f6b8677d", resourceCulture);
            }
        }
        
        internal static string a78d3e69_c788_4eb3_a596_5fbc4ba05f24 {
            get {
                return ResourceManager.GetString("a78d3e69-c788-4eb3-a596-5fbc4ba05f24", resourceCulture);
            }
        }
        
        internal static string a78e0dff_0056_414d_8c5d_3161a7d53367 {
            get {
                return ResourceManager.GetString("a78e0dff-0056-414d-8c5d-3161a7d53367", resourceCulture);
            }
        }
        
        internal static string a793c788_6aab_409c_8099_e55f295f65cc {
            get {
                return ResourceManager.GetString("a793c788-6aab-409c-8099-e55f295f65cc", resourceCulture);
            }
        }
        
        internal static string a7975db4_3230_4103_a4ce_ada733beb428 {
            get {
                return ResourceManager.GetString("a7975db4-3230-4103-a4ce-ada733beb428", resourceCulture);
            }
        }
        
        internal static string a79cb57b_c462_4598_8bd8_2ae1a9207e1c {
            get {
                return ResourceManager.GetString("a79cb57b-c462-4598-8bd8-2ae1a9207e1c", resourceCulture);
            }
        }
        
        internal static string a79e8fb8_1ccd_411d_94f8_59e2ec8ccee4 {
            get {
                return ResourceManager.GetString("a79e8fb8-1ccd-411d-94f8-59e2ec8ccee4", resourceCulture);
            }
        }
        
        internal static string a79f87d5_0eee_4889_940a_6830bd882148 {
            get {
                return ResourceManager.GetString("a79f87d5-0eee-4889-940a-6830bd882148", resourceCulture);
            }
        }
        
        internal static string a7a14970_c8ec_4ef6_b483_5a2d25a713fa {
            get {
                return ResourceManager.GetString("a7a14970-c8ec-4ef6-b483-5a2d25a713fa", resourceCulture);
            }
        }
        
        internal static string a7b05ac2_25f1_42b5_9a77_53deaa0227a7 {
            get {
                return ResourceManager.GetString("a7b05ac2-25f1-42b5-9a77-53deaa0227a7", resourceCulture);
            }
        }
        
        internal static string a7b08b7b_5f6a_4aa8_8cd4_c3243758019f {
            get {
                return ResourceManager.GetString("a7b08b7b-5f6a-4aa8-8cd4-c3243758019f", resourceCulture);
            }
        }
        
        internal static string a7b80b17_92ac_49a7_b6e6_7fbe105746b2 {
            get {
                return ResourceManager.GetString("a7b80b17-92ac-49a7-b6e6-7fbe105746b2", resourceCulture);
            }
        }
        
        internal static string a7c1bc3a_dd6c_4a92_8559_bd7d442f5ca7 {
            get {
                return ResourceManager.GetString("a7c1bc3a-dd6c-4a92-8559-bd7d442f5ca7", resourceCulture);
            }
        }
        
        internal static string a7c4392e_dbd8_4154_a883_d5592bfc6cbd {
            get {
                return ResourceManager.GetString("a7c4392e-dbd8-4154-a883-d5592bfc6cbd", resourceCulture);
            }
        }
        
        internal static string a7c8166e_4611_462e_9c6c_0ce8f426a20f {
            get {
                return ResourceManager.GetString("a7c8166e-4611-462e-9c6c-0ce8f426a20f", resourceCulture);
            }
        }
        
        internal static string a7cc9faa_0f36_4e4c_991e_3dec5fe861fc {
            get {
                return ResourceManager.GetString("a7cc9faa-0f36-4e4c-991e-3dec5fe861fc", resourceCulture);
            }
        }
        
        internal static string a7d00800_39b2_4e5f_b946_a0d800805328 {
            get {
                return ResourceManager.GetString("a7d00800-39b2-4e5f-b946-a0d800805328", resourceCulture);
            }
        }
        
        internal static string a7d0578f_e8dc_4b29_9de7_d409f42fec2e {
            get {
                return ResourceManager.GetString("a7d0578f-e8dc-4b29-9de7-d409f42fec2e", resourceCulture);
            }
        }
        
        internal static string a7d32fb5_ea7c_44ea_9800_1e1b564e568b {
            get {
                return ResourceManager.GetString("a7d32fb5-ea7c-44ea-9800-1e1b564e568b", resourceCulture);
            }
        }
        
        internal static string a7dda968_bb35_4a1b_a556_e18c0f822adf {
            get {
                return ResourceManager.GetString("a7dda968-bb35-4a1b-a556-e18c0f822adf", resourceCulture);
            }
        }
        
        internal static string a7e7409f_4131_49f8_9a1e_a0bcd8d14432 {
            get {
                return ResourceManager.GetString("a7e7409f-4131-49f8-9a1e-a0bcd8d14432", resourceCulture);
            }
        }
        
        internal static string a7eb1ac4_3970_40d7_9864_98c221589d3f {
            get {
                return ResourceManager.GetString("a7eb1ac4-3970-40d7-9864-98c221589d3f", resourceCulture);
            }
        }
        
        internal static string a7ed9c41_f184_4f04_8b36_8f18a2a87941 {
            get {
                return ResourceManager.GetString("a7ed9c41-f184-4f04-8b36-8f18a2a87941", resourceCulture);
            }
        }
        
        internal static string a7f3e231_f1a8_4b68_8eb8_c010bbdc75c9 {
            get {
                return ResourceManager.GetString("a7f3e231-f1a8-4b68-8eb8-c010bbdc75c9", resourceCulture);
            }
        }
        
        internal static string a7f7cdf8_1697_42a5_93fc_e78a6b85359e {
            get {
                return ResourceManager.GetString("a7f7cdf8-1697-42a5-93fc-e78a6b85359e", resourceCulture);
            }
        }
        
        internal static string a7fdf2f2_da21_434a_be98_8d3f40716bc8 {
            get {
                return ResourceManager.GetString("a7fdf2f2-da21-434a-be98-8d3f40716bc8", resourceCulture);
            }
        }
        
        internal static string a800a4db_ab03_4618_8697_914fd2bd1068 {
            get {
                return ResourceManager.GetString("a800a4db-ab03-4618-8697-914fd2bd1068", resourceCulture);
            }
        }
        
        internal static string a800d81a_48e8_498e_bc39_d998f5d8aa68 {
            get {
                return ResourceManager.GetString("a800d81a-48e8-498e-bc39-d998f5d8aa68", resourceCulture);
            }
        }
        
        internal static string a8053aa3_2512_43b0_ab65_db00154656d9 {
            get {
                return ResourceManager.GetString("a8053aa3-2512-43b0-ab65-db00154656d9", resourceCulture);
            }
        }
        
        internal static string a806ec4b_88c7_4578_9238_bb6428b7bc62 {
            get {
                return ResourceManager.GetString("a806ec4b-88c7-4578-9238-bb6428b7bc62", resourceCulture);
            }
        }
        
        internal static string a80ae007_899e_4379_88f4_196b65d7afea {
            get {
                return ResourceManager.GetString("a80ae007-899e-4379-88f4-196b65d7afea", resourceCulture);
            }
        }
        
        internal static string a80f9bf5_1e31_4975_b3f7_5506247f2e22 {
            get {
                return ResourceManager.GetString("a80f9bf5-1e31-4975-b3f7-5506247f2e22", resourceCulture);
            }
        }
        
        internal static string a81445ff_5f46_4265_91c8_c90df69cd595 {
            get {
                return ResourceManager.GetString("a81445ff-5f46-4265-91c8-c90df69cd595", resourceCulture);
            }
        }
        
        internal static string a81afe03_025a_4543_842e_21de52801707 {
            get {
                return ResourceManager.GetString("a81afe03-025a-4543-842e-21de52801707", resourceCulture);
            }
        }
        
        internal static string a822386d_3379_4f5b_896e_11c63d67a093 {
            get {
                return ResourceManager.GetString("a822386d-3379-4f5b-896e-11c63d67a093", resourceCulture);
            }
        }
        
        internal static string a8227863_b954_419f_b3ae_0b62b7e7e448 {
            get {
                return ResourceManager.GetString("a8227863-b954-419f-b3ae-0b62b7e7e448", resourceCulture);
            }
        }
        
        internal static string a82cb95e_8337_4f7c_9738_8bac245ddcf4 {
            get {
                return ResourceManager.GetString("a82cb95e-8337-4f7c-9738-8bac245ddcf4", resourceCulture);
            }
        }
        
        internal static string a82d9f66_fc8d_48d1_9287_88d624add967 {
            get {
                return ResourceManager.GetString("a82d9f66-fc8d-48d1-9287-88d624add967", resourceCulture);
            }
        }
        
        internal static string a8319b69_0a97_4dae_aa1e_b7d8eccf196b {
            get {
                return ResourceManager.GetString("a8319b69-0a97-4dae-aa1e-b7d8eccf196b", resourceCulture);
            }
        }
        
        internal static string a83a075b_b1fc_4c32_9dba_8a32882a0f2c {
            get {
                return ResourceManager.GetString("a83a075b-b1fc-4c32-9dba-8a32882a0f2c", resourceCulture);
            }
        }
        
        internal static string a83d6630_b21a_40de_b893_6dbcab3ed729 {
            get {
                return ResourceManager.GetString("a83d6630-b21a-40de-b893-6dbcab3ed729", resourceCulture);
            }
        }
        
        internal static string a8492e99_569f_44c8_bf46_3c9b4fa9e619 {
            get {
                return ResourceManager.GetString("a8492e99-569f-44c8-bf46-3c9b4fa9e619", resourceCulture);
            }
        }
        
        internal static string a849e6a3_f1ca_41af_991a_164451a70043 {
            get {
                return ResourceManager.GetString("a849e6a3-f1ca-41af-991a-164451a70043", resourceCulture);
            }
        }
        
        internal static string a84c3c90_36a0_4a56_983d_d8f126d7fe36 {
            get {
                return ResourceManager.GetString("a84c3c90-36a0-4a56-983d-d8f126d7fe36", resourceCulture);
            }
        }
        
        internal static string a84c7d97_722b_4a9a_96d7_ae388aacdb4e {
            get {
                return ResourceManager.GetString("a84c7d97-722b-4a9a-96d7-ae388aacdb4e", resourceCulture);
            }
        }
        
        internal static string a8595d51_899a_47c8_b320_d6ff53ea417b {
            get {
                return ResourceManager.GetString("a8595d51-899a-47c8-b320-d6ff53ea417b", resourceCulture);
            }
        }
        
        internal static string a85bf42b_8ae9_4376_9a1d_e29a998c215e {
            get {
                return ResourceManager.GetString("a85bf42b-8ae9-4376-9a1d-e29a998c215e", resourceCulture);
            }
        }
        
        internal static string a86d293e_aadd_4146_9db5_3e7f94084cac {
            get {
                return ResourceManager.GetString("a86d293e-aadd-4146-9db5-3e7f94084cac", resourceCulture);
            }
        }
        
        internal static string a87299bb_4dea_4d94_9a7b_fa8fd6442913 {
            get {
                return ResourceManager.GetString("a87299bb-4dea-4d94-9a7b-fa8fd6442913", resourceCulture);
            }
        }
        
        internal static string a8754ad4_6bb6_4aa2_929c_8dc230774639 {
            get {
                return ResourceManager.GetString("a8754ad4-6bb6-4aa2-929c-8dc230774639", resourceCulture);
            }
        }
        
        internal static string a878d3ad_6058_4135_bf8c_e490e5faf15a {
            get {
                return ResourceManager.GetString("a878d3ad-6058-4135-bf8c-e490e5faf15a", resourceCulture);
            }
        }
        
        internal static string a87e238d_bb10_4653_9051_591cc5e3d4f2 {
            get {
                return ResourceManager.GetString("a87e238d-bb10-4653-9051-591cc5e3d4f2", resourceCulture);
            }
        }
        
        internal static string a8837ee4_432f_40c7_adf6_993f29e84d43 {
            get {
                return ResourceManager.GetString("a8837ee4-432f-40c7-adf6-993f29e84d43", resourceCulture);
            }
        }
        
        internal static string a88a6c90_1744_4ec6_add1_0b9d75b515a2 {
            get {
                return ResourceManager.GetString("a88a6c90-1744-4ec6-add1-0b9d75b515a2", resourceCulture);
            }
        }
        
        internal static string a88ef3e7_4d4e_4bd8_8e2e_1c33ea1df5b7 {
            get {
                return ResourceManager.GetString("a88ef3e7-4d4e-4bd8-8e2e-1c33ea1df5b7", resourceCulture);
            }
        }
        
        internal static string a896d923_09dc_4c7c_bdea_09fde37f81ea {
            get {
                return ResourceManager.GetString("a896d923-09dc-4c7c-bdea-09fde37f81ea", resourceCulture);
            }
        }
        
        internal static string a89c5621_22c2_46b0_a5bb_992a629f34e7 {
            get {
                return ResourceManager.GetString("a89c5621-22c2-46b0-a5bb-992a629f34e7", resourceCulture);
            }
        }
        
        internal static string a8a7fcd3_5617_466e_97c4_7b3a208d1229 {
            get {
                return ResourceManager.GetString("a8a7fcd3-5617-466e-97c4-7b3a208d1229", resourceCulture);
            }
        }
        
        internal static string a8c2bc94_f5b7_4b93_ab85_f91e148b423c {
            get {
                return ResourceManager.GetString("a8c2bc94-f5b7-4b93-ab85-f91e148b423c", resourceCulture);
            }
        }
        
        internal static string a8cc3bb0_8a08_4a34_8eee_660fd3ab4b77 {
            get {
                return ResourceManager.GetString("a8cc3bb0-8a08-4a34-8eee-660fd3ab4b77", resourceCulture);
            }
        }
        
        internal static string a8d61a10_fe6a_497c_9cf0_6ab72e4d1854 {
            get {
                return ResourceManager.GetString("a8d61a10-fe6a-497c-9cf0-6ab72e4d1854", resourceCulture);
            }
        }
        
        internal static string a8da1edd_bcba_4f61_9cc7_d077bd5f9a1f {
            get {
                return ResourceManager.GetString("a8da1edd-bcba-4f61-9cc7-d077bd5f9a1f", resourceCulture);
            }
        }
        
        internal static string a8dca6bf_7d44_4bc6_8559_986daaac407c {
            get {
                return ResourceManager.GetString("a8dca6bf-7d44-4bc6-8559-986daaac407c", resourceCulture);
            }
        }
        
        internal static string a8e86884_40b9_4ea6_b817_bd9101b94fce {
            get {
                return ResourceManager.GetString("a8e86884-40b9-4ea6-b817-bd9101b94fce", resourceCulture);
            }
        }
        
        internal static string a8ed08d7_a120_47db_b114_50987bd23bf4 {
            get {
                return ResourceManager.GetString("a8ed08d7-a120-47db-b114-50987bd23bf4", resourceCulture);
            }
        }
        
        internal static string a8f17745_c164_47a9_8c4e_c834db2c3625 {
            get {
                return ResourceManager.GetString("a8f17745-c164-47a9-8c4e-c834db2c3625", resourceCulture);
            }
        }
    }
}
