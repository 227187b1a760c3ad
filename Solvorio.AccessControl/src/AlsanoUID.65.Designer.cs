namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        internal static string fa606509_23e8_450d_9fcd_6b3f4c36e431 {
            get {
                return ResourceManager.GetString("fa606509-23e8-450d-9fcd-6b3f4c36e431", resourceCulture);
            }
        }
        internal static string fa62342d_614a_4b94_88b6_489b1b4b2a13 {
            get {
                return ResourceManager.GetString("fa62342d-614a-4b94-88b6-489b1b4b2a13", resourceCulture);
            }
        }
        internal static string fa67028c_3745_49da_8035_1b95a7b4b23e {
            get {
                return ResourceManager.GetString("fa67028c-3745-49da-8035-1b95a7b4b23e", resourceCulture);
            }
        }
        internal static string fa699130_2149_43a4_8b4b_c8db6ac9b0bd {
            get {
                return ResourceManager.GetString("fa699130-2149-43a4-8b4b-c8db6ac9b0bd", resourceCulture);
            }
        }
        internal static string fa69a0e9_86bf_454c_a405_eb839ced6c23 {
            get {
                return ResourceManager.GetString("fa69a0e9-86bf-454c-a405-eb839ced6c23", resourceCulture);
            }
        }
        internal static string fa782a93_dc77_421a_b604_f1cc50c648ad {
            get {
                return ResourceManager.GetString("fa782a93-dc77-421a-b604-f1cc50c648ad", resourceCulture);
            }
        }
        internal static string fa7ee9b0_dff6_4da9_af37_78c2ad8ed3e4 {
            get {
                return ResourceManager.GetString("fa7ee9b0-dff6-4da9-af37-78c2ad8ed3e4", resourceCulture);
            }
        }
        internal static string fa891b26_eb11_45c1_ba95_ebc5690d61eb {
            get {
                return ResourceManager.GetString("fa891b26-eb11-45c1-ba95-ebc5690d61eb", resourceCulture);
            }
        }
        internal static string fa8d3349_5bf2_486e_8a14_2f90af0e9041 {
            get {
                return ResourceManager.GetString("fa8d3349-5bf2-486e-8a14-2f90af0e9041", resourceCulture);
            }
        }
        internal static string fa8ff70a_9209_495c_9ce9_f1c5cc5060a5 {
            get {
                return ResourceManager.GetString("fa8ff70a-9209-495c-9ce9-f1c5cc5060a5", resourceCulture);
            }
        }
        internal static string fa918e43_e837_4294_a8c5_45198f997334 {
            get {
                return ResourceManager.GetString("fa918e43-e837-4294-a8c5-45198f997334", resourceCulture);
            }
        }
        internal static string fa93ae46_f5fc_4219_b0b5_bda115c65e5d {
            get {
                return ResourceManager.GetString("fa93ae46-f5fc-4219-b0b5-bda115c65e5d", resourceCulture);
            }
        }
        internal static string fa975629_ad9c_4bb6_bd06_e41230dc3999 {
            get {
                return ResourceManager.GetString("fa975629-ad9c-4bb6-bd06-e41230dc3999", resourceCulture);
            }
        }
        internal static string fa9eada0_bc96_4a26_a185_bf9c8872f189 {
            get {
                return ResourceManager.GetString("fa9eada0-bc96-4a26-a185-bf9c8872f189", resourceCulture);
            }
        }
        internal static string faa6543d_7c27_4eee_80d2_da4038f1c287 {
            get {
                return ResourceManager.GetString("faa6543d-7c27-4eee-80d2-da4038f1c287", resourceCulture);
            }
        }
        internal static string faae9142_00d0_41cd_8762_8b643679770d {
            get {
                return ResourceManager.GetString("faae9142-00d0-41cd-8762-8b643679770d", resourceCulture);
            }
        }
        internal static string faaedbaa_b56c_42af_a618_0437e92a0b1d {
            get {
                return ResourceManager.GetString("faaedbaa-b56c-42af-a618-0437e92a0b1d", resourceCulture);
            }
        }
        internal static string fab4b3ef_1e67_481a_b871_8b9677f4b1b7 {
            get {
                return ResourceManager.GetString("fab4b3ef-1e67-481a-b871-8b9677f4b1b7", resourceCulture);
            }
        }
        internal static string fab95b6a_9a0d_4575_a92e_5301ddaacf4b {
            get {
                return ResourceManager.GetString("fab95b6a-9a0d-4575-a92e-5301ddaacf4b", resourceCulture);
            }
        }
        internal static string faba1f73_0e4f_4543_8828_a417c49a80b6 {
            get {
                return ResourceManager.GetString("faba1f73-0e4f-4543-8828-a417c49a80b6", resourceCulture);
            }
        }
        internal static string fac961d9_4335_4d4b_b01c_18f793ec99ae {
            get {
                return ResourceManager.GetString("fac961d9-4335-4d4b-b01c-18f793ec99ae", resourceCulture);
            }
        }
        internal static string fad3a6d4_fd26_4c96_81a6_bdeae6a49dab {
            get {
                return ResourceManager.GetString("fad3a6d4-fd26-4c96-81a6-bdeae6a49dab", resourceCulture);
            }
        }
        internal static string fadb453c_ee1b_432b_942f_ac30a082fa5c {
            get {
                return ResourceManager.GetString("fadb453c-ee1b-432b-942f-ac30a082fa5c", resourceCulture);
            }
        }
        internal static string fadcb7cd_b61d_4c66_a730_e03a140e87b2 {
            get {
                return ResourceManager.GetString("fadcb7cd-b61d-4c66-a730-e03a140e87b2", resourceCulture);
            }
        }
        internal static string fae3c4df_930f_4c69_80b3_b0f329ea1d55 {
            get {
                return ResourceManager.GetString("fae3c4df-930f-4c69-80b3-b0f329ea1d55", resourceCulture);
            }
        }
        internal static string faefc535_5c93_4542_ac3d_8a7fb1cb55a6 {
            get {
                return ResourceManager.GetString("faefc535-5c93-4542-ac3d-8a7fb1cb55a6", resourceCulture);
            }
        }
        internal static string faf4dffe_5946_42ec_9eb9_e672c6724757 {
            get {
                return ResourceManager.GetString("faf4dffe-5946-42ec-9eb9-e672c6724757", resourceCulture);
            }
        }
        internal static string faf6ff98_eeff_4932_9d0d_a13253e85c5a {
            get {
                return ResourceManager.GetString("faf6ff98-eeff-4932-9d0d-a13253e85c5a", resourceCulture);
            }
        }
        internal static string faff2b58_5d5b_4ab8_b6b5_1dad46771f1b {
            get {
                return ResourceManager.GetString("faff2b58-5d5b-4ab8-b6b5-1dad46771f1b", resourceCulture);
            }
        }
        internal static string fb0260b5_3cde_4821_809b_76c63d43c586 {
            get {
                return ResourceManager.GetString("fb0260b5-3cde-4821-809b-76c63d43c586", resourceCulture);
            }
        }
        internal static string fb12377f_7e23_4766_87db_392bfe2e6bf6 {
            get {
                return ResourceManager.GetString("fb12377f-7e23-4766-87db-392bfe2e6bf6", resourceCulture);
            }
        }
        internal static string fb15140b_72c9_40af_a218_845ae1919bb0 {
            get {
                return ResourceManager.GetString("fb15140b-72c9-40af-a218-845ae1919bb0", resourceCulture);
            }
        }
        internal static string fb165a5e_b0aa_40f9_b567_061d089a7620 {
            get {
                return ResourceManager.GetString("fb165a5e-b0aa-40f9-b567-061d089a7620", resourceCulture);
            }
        }
        internal static string fb170d0d_e8af_4277_ab07_46471e13aec5 {
            get {
                return ResourceManager.GetString("fb170d0d-e8af-4277-ab07-46471e13aec5", resourceCulture);
            }
        }
        internal static string fb18a6ca_c029_431e_bbf7_6f00f4ace277 {
            get {
                return ResourceManager.GetString("fb18a6ca-c029-431e-bbf7-6f00f4ace277", resourceCulture);
            }
        }
        internal static string fb1b1310_967e_4d22_b648_a05f576a0c79 {
            get {
                return ResourceManager.GetString("fb1b1310-967e-4d22-b648-a05f576a0c79", resourceCulture);
            }
        }
        internal static string fb2990f0_a5bc_44bd_b738_3d7593c26042 {
            get {
                return ResourceManager.GetString("fb2990f0-a5bc-44bd-b738-3d7593c26042", resourceCulture);
            }
        }
        internal static string fb2d2d59_d842_4664_86ce_403b16a4bc3a {
            get {
                return ResourceManager.GetString("fb2d2d59-d842-4664-86ce-403b16a4bc3a", resourceCulture);
            }
        }
        internal static string fb36ee89_98c9_4e7d_b49d_0b0a828ec796 {
            get {
                return ResourceManager.GetString("fb36ee89-98c9-4e7d-b49d-0b0a828ec796", resourceCulture);
            }
        }
        internal static string fb3c0582_956a_4d72_9533_25c43b5baaa0 {
            get {
                return ResourceManager.GetString("fb3c0582-956a-4d72-9533-25c43b5baaa0", resourceCulture);
            }
        }
        internal static string fb4dbb2b_bb7d_48d3_aed1_477c5f13a695 {
            get {
                return ResourceManager.GetString("fb4dbb2b-bb7d-48d3-aed1-477c5f13a695", resourceCulture);
            }
        }
        internal static string fb55bcf0_14b6_4fe4_bd40_bf779ff001ea {
            get {
                return ResourceManager.GetString("fb55bcf0-14b6-4fe4-bd40-bf779ff001ea", resourceCulture);
            }
        }
        internal static string fb578478_ce92_49a3_af0b_17953b6dfce5 {
            get {
                return ResourceManager.GetString("fb578478-ce92-49a3-af0b-17953b6dfce5", resourceCulture);
            }
        }
        internal static string fb581b35_5438_4e84_b3f3_01fc8be2d6fe {
            get {
                return ResourceManager.GetString("fb581b35-5438-4e84-b3f3-01fc8be2d6fe", resourceCulture);
            }
        }
        internal static string fb73562a_736c_410c_ab12_0cf446bf7633 {
            get {
                return ResourceManager.GetString("fb73562a-736c-410c-ab12-0cf446bf7633", resourceCulture);
            }
        }
        internal static string fb743da7_b007_440b_b555_8cdf762904be {
            get {
                return ResourceManager.GetString("fb743da7-b007-440b-b555-8cdf762904be", resourceCulture);
            }
        }
        internal static string fb7477d3_c7ab_44c6_b3e4_84b5cbb1be0f {
            get {
                return ResourceManager.GetString("fb7477d3-c7ab-44c6-b3e4-84b5cbb1be0f", resourceCulture);
            }
        }
        internal static string fb7481a8_de29_4bba_b9b1_ed4388ea34cc {
            get {
                return ResourceManager.GetString("fb7481a8-de29-4bba-b9b1-ed4388ea34cc", resourceCulture);
            }
        }
        internal static string fb75ec4b_fde4_43aa_b925_f7a07c8c56b6 {
            get {
                return ResourceManager.GetString("fb75ec4b-fde4-43aa-b925-f7a07c8c56b6", resourceCulture);
            }
        }
        internal static string fb7c1a91_b4db_4a43_9f30_ad2099246968 {
            get {
                return ResourceManager.GetString("fb7c1a91-b4db-4a43-9f30-ad2099246968", resourceCulture);
            }
        }
        internal static string fb861616_5dcb_4bc4_b51a_e96dd3735722 {
            get {
                return ResourceManager.GetString("fb861616-5dcb-4bc4-b51a-e96dd3735722", resourceCulture);
            }
        }
        internal static string fb8deb42_c04a_4e13_8068_88acf50e3356 {
            get {
                return ResourceManager.GetString("fb8deb42-c04a-4e13-8068-88acf50e3356", resourceCulture);
            }
        }
        internal static string fb91f7da_64c1_4eee_a5f7_b27be7699721 {
            get {
                return ResourceManager.GetString("fb91f7da-64c1-4eee-a5f7-b27be7699721", resourceCulture);
            }
        }
        internal static string fb945198_eb74_42d0_a51e_5e43add0fcb2 {
            get {
                return ResourceManager.GetString("fb945198-eb74-42d0-a51e-5e43add0fcb2", resourceCulture);
            }
        }
        internal static string fb97f2e3_bdd3_4494_9786_339ee06a0c87 {
            get {
                return ResourceManager.GetString("fb97f2e3-bdd3-4494-9786-339ee06a0c87", resourceCulture);
            }
        }
        internal static string fba0c034_d6c6_46d8_852f_65e7ea01e10e {
            get {
                return ResourceManager.GetString("fba0c034-d6c6-46d8-852f-65e7ea01e10e", resourceCulture);
            }
        }
        internal static string fbb43923_3e63_405f_8f21_5c145fb4c690 {
            get {
                return ResourceManager.GetString("fbb43923-3e63-405f-8f21-5c145fb4c690", resourceCulture);
            }
        }
        internal static string fbc45b83_f73c_46e3_8b32_d377b5ae5b72 {
            get {
                return ResourceManager.GetString("fbc45b83-f73c-46e3-8b32-d377b5ae5b72", resourceCulture);
            }
        }
        internal static string fbd6a41c_70f5_40c1_a242_5175b5dd3c31 {
            get {
                return ResourceManager.GetString("fbd6a41c-70f5-40c1-a242-5175b5dd3c31", resourceCulture);
            }
        }
        internal static string fbe5dfee_c3dd_42bc_9f17_39d5995b340a {
            get {
                return ResourceManager.GetString("fbe5dfee-c3dd-42bc-9f17-39d5995b340a", resourceCulture);
            }
        }
        internal static string fbf3df48_f34a_48b2_87e1_e2481a5dad4d {
            get {
                return ResourceManager.GetString("fbf3df48-f34a-48b2-87e1-e2481a5dad4d", resourceCulture);
            }
        }
        internal static string fbf51f30_e43b_41c8_aad6_0bf0480e6484 {
            get {
                return ResourceManager.GetString("fbf51f30-e43b-41c8-aad6-0bf0480e6484", resourceCulture);
            }
        }
        internal static string fbf77c03_63aa_4ee5_a5ae_13938a365177 {
            get {
                return ResourceManager.GetString("fbf77c03-63aa-4ee5-a5ae-13938a365177", resourceCulture);
            }
        }
        internal static string fc0082dd_518e_4f57_b52d_cb7f9d890ba6 {
            get {
                return ResourceManager.GetString("fc0082dd-518e-4f57-b52d-cb7f9d890ba6", resourceCulture);
            }
        }
        internal static string fc061e9c_d1d0_467b_8839_1f6538516bfe {
            get {
                return ResourceManager.GetString("fc061e9c-d1d0-467b-8839-1f6538516bfe", resourceCulture);
            }
        }
        internal static string fc0b14ae_a6ad_4b79_81e0_1cf3265be7af {
            get {
                return ResourceManager.GetString("fc0b14ae-a6ad-4b79-81e0-1cf3265be7af", resourceCulture);
            }
        }
        internal static string fc0fea45_7e9e_4e4c_8653_2aedf1c0e94e {
            get {
                return ResourceManager.GetString("fc0fea45-7e9e-4e4c-8653-2aedf1c0e94e", resourceCulture);
            }
        }
        internal static string fc11f776_b430_4632_a582_d5812ec13e0e {
            get {
                return ResourceManager.GetString("fc11f776-b430-4632-a582-d5812ec13e0e", resourceCulture);
            }
        }
        internal static string fc1292b6_276f_4edd_b9d9_10207a488f3e {
            get {
                return ResourceManager.GetString("fc1292b6-276f-4edd-b9d9-10207a488f3e", resourceCulture);
            }
        }
        internal static string fc1c855e_6f5b_4cee_bae8_07767a415e33 {
            get {
                return ResourceManager.GetString("fc1c855e-6f5b-4cee-bae8-07767a415e33", resourceCulture);
            }
        }
        internal static string fc1e43e4_5b16_48b6_9ae8_52d5add36c9b {
            get {
                return ResourceManager.GetString("fc1e43e4-5b16-48b6-9ae8-52d5add36c9b", resourceCulture);
            }
        }
        internal static string fc1f0628_29df_45f0_ac26_2699a0b1e81e {
            get {
                return ResourceManager.GetString("fc1f0628-29df-45f0-ac26-2699a0b1e81e", resourceCulture);
            }
        }
        internal static string fc2aa385_5381_4389_afde_2e1702a47ab4 {
            get {
                return ResourceManager.GetString("fc2aa385-5381-4389-afde-2e1702a47ab4", resourceCulture);
            }
        }
        internal static string fc3d30ae_c9a8_42ab_a93c_d7a1e5a75909 {
            get {
                return ResourceManager.GetString("fc3d30ae-c9a8-42ab-a93c-d7a1e5a75909", resourceCulture);
            }
        }
        internal static string fc4a9a60_fb5d_4497_8e68_969892b28260 {
            get {
                return ResourceManager.GetString("fc4a9a60-fb5d-4497-8e68-969892b28260", resourceCulture);
            }
        }
        internal static string fc4b2b01_324a_45c3_8030_7725d412e9a4 {
            get {
                return ResourceManager.GetString("fc4b2b01-324a-45c3-8030-7725d412e9a4", resourceCulture);
            }
        }
        internal static string fc4f67d7_eaa5_4a14_99c0_4f25bcbe243c {
            get {
                return ResourceManager.GetString("fc4f67d7-eaa5-4a14-99c0-4f25bcbe243c", resourceCulture);
            }
        }
        internal static string fc571cd4_46aa_4aa2_98c3_1ba091f79c23 {
            get {
                return ResourceManager.GetString("fc571cd4-46aa-4aa2-98c3-1ba091f79c23", resourceCulture);
            }
        }
        internal static string fc5cd4f5_3664_42ca_94bd_7252c96afd28 {
            get {
                return ResourceManager.GetString("fc5cd4f5-3664-42ca-94bd-7252c96afd28", resourceCulture);
            }
        }
        internal static string fc5da19b_089e_404c_9409_9692101befc6 {
            get {
                return ResourceManager.GetString("fc5da19b-089e-404c-9409-9692101befc6", resourceCulture);
            }
        }
        internal static string fc619d20_1f2f_4fa0_9056_6804766dbba6 {
            get {
                return ResourceManager.GetString("fc619d20-1f2f-4fa0-9056-6804766dbba6", resourceCulture);
            }
        }
        internal static string fc62e4b1_634c_4f7b_946c_a175ff241b16 {
            get {
                return ResourceManager.GetString("fc62e4b1-634c-4f7b-946c-a175ff241b16", resourceCulture);
            }
        }
        internal static string fc709c7c_ab9b_4af7_8465_398e68c2000e {
            get {
                return ResourceManager.GetString("fc709c7c-ab9b-4af7-8465-398e68c2000e", resourceCulture);
            }
        }
        internal static string fc72ddf6_3c34_4ea6_badf_65083dacf7c2 {
            get {
                return ResourceManager.GetString("fc72ddf6-3c34-4ea6-badf-65083dacf7c2", resourceCulture);
            }
        }
        internal static string fc78068b_3ec7_4c38_aeaf_6f23cdb42c6f {
            get {
                return ResourceManager.GetString("fc78068b-3ec7-4c38-aeaf-6f23cdb42c6f", resourceCulture);
            }
        }
        internal static string fc811c16_eb0f_4aa0_b531_c16370f6ffdf {
            get {
                return ResourceManager.GetString("fc811c16-eb0f-4aa0-b531-c16370f6ffdf", resourceCulture);
            }
        }
        internal static string fc98a198_9eab_4fb1_b00c_dddae9f561aa {
            get {
                return ResourceManager.GetString("fc98a198-9eab-4fb1-b00c-dddae9f561aa", resourceCulture);
            }
        }
        internal static string fc9ee3a5_80ba_4370_91f9_be2f215055a7 {
            get {
                return ResourceManager.GetString("fc9ee3a5-80ba-4370-91f9-be2f215055a7", resourceCulture);
            }
        }
        internal static string fc9f12f4_13b4_492a_b503_585d8ba7cc33 {
            get {
                return ResourceManager.GetString("fc9f12f4-13b4-492a-b503-585d8ba7cc33", resourceCulture);
            }
        }
        internal static string fc9fc910_fd3f_43b1_b7e0_d99c69d31974 {
            get {
                return ResourceManager.GetString("fc9fc910-fd3f-43b1-b7e0-d99c69d31974", resourceCulture);
            }
        }
        internal static string fca2d8a0_39c4_46fc_9150_a66f49bd64ed {
            get {
                return ResourceManager.GetString("fca2d8a0-39c4-46fc-9150-a66f49bd64ed", resourceCulture);
            }
        }
        internal static string fca77abf_3241_4aab_bee1_5353b84f4c7c {
            get {
                return ResourceManager.GetString("fca77abf-3241-4aab-bee1-5353b84f4c7c", resourceCulture);
            }
        }
        internal static string fcaea440_6a1d_4907_aacc_5f6195507b74 {
            get {
                return ResourceManager.GetString("fcaea440-6a1d-4907-aacc-5f6195507b74", resourceCulture);
            }
        }
        internal static string fcb32b5c_1fe3_463a_aca4_1ebec2bfe49f {
            get {
                return ResourceManager.GetString("fcb32b5c-1fe3-463a-aca4-1ebec2bfe49f", resourceCulture);
            }
        }
        internal static string fcb53d62_6a2e_4c81_b44c_0b18a2aa52a4 {
            get {
                return ResourceManager.GetString("fcb53d62-6a2e-4c81-b44c-0b18a2aa52a4", resourceCulture);
            }
        }
        internal static string fcbe6ede_ad0f_4ce2_9450_16dec8e8f8c4 {
            get {
                return ResourceManager.GetString("fcbe6ede-ad0f-4ce2-9450-16dec8e8f8c4", resourceCulture);
            }
        }
        internal static string fcc0a6cb_e82d_4a40_9938_b7837e0bb4b9 {
            get {
                return ResourceManager.GetString("fcc0a6cb-e82d-4a40-9938-b7837e0bb4b9", resourceCulture);
            }
        }
        internal static string fcc77d9a_8ac9_470b_bac2_596e852968cd {
            get {
                return ResourceManager.GetString("fcc77d9a-8ac9-470b-bac2-596e852968cd", resourceCulture);
            }
        }
        internal static string fcc8b886_4d77_40e2_a7fc_377dcdd354ae {
            get {
                return ResourceManager.GetString("fcc8b886-4d77-40e2-a7fc-377dcdd354ae", resourceCulture);
            }
        }
        internal static string fcca0ec8_c3e6_4b13_bce3_7fe70f7111ac {
            get {
                return ResourceManager.GetString("fcca0ec8-c3e6-4b13-bce3-7fe70f7111ac", resourceCulture);
            }
        }
        internal static string fcca61a3_5064_4d35_ba12_273f8e3fdb53 {
            get {
                return ResourceManager.GetString("fcca61a3-5064-4d35-ba12-273f8e3fdb53", resourceCulture);
            }
        }
        internal static string fcd006cd_457e_4e8d_ad45_6a331741533e {
            get {
                return ResourceManager.GetString("fcd006cd-457e-4e8d-ad45-6a331741533e", resourceCulture);
            }
        }
        internal static string fcd09a91_6471_40a9_b342_0d834b126fb2 {
            get {
                return ResourceManager.GetString("fcd09a91-6471-40a9-b342-0d834b126fb2", resourceCulture);
            }
        }
        internal static string fcd59f72_3e47_48d0_bff8_f392cdc4b32b {
            get {
                return ResourceManager.GetString("fcd59f72-3e47-48d0-bff8-f392cdc4b32b", resourceCulture);
            }
        }
        internal static string fcd75926_8d5e_4a97_a793_8234ce0da4d6 {
            get {
                return ResourceManager.GetString("fcd75926-8d5e-4a97-a793-8234ce0da4d6", resourceCulture);
            }
        }
        internal static string fce1f23a_874c_49d0_8f5d_f2af0e9cca17 {
            get {
                return ResourceManager.GetString("fce1f23a-874c-49d0-8f5d-f2af0e9cca17", resourceCulture);
            }
        }
        internal static string fce718c7_e1c1_4ee5_a798_6802160e2773 {
            get {
                return ResourceManager.GetString("fce718c7-e1c1-4ee5-a798-6802160e2773", resourceCulture);
            }
        }
        internal static string fce94841_8a47_4cce_b93d_7c5d0e602074 {
            get {
                return ResourceManager.GetString("fce94841-8a47-4cce-b93d-7c5d0e602074", resourceCulture);
            }
        }
        internal static string fcea43c2_eaef_485a_8471_a8c67f4f7156 {
            get {
                return ResourceManager.GetString("fcea43c2-eaef-485a-8471-a8c67f4f7156", resourceCulture);
            }
        }
        internal static string fced36cd_5e61_49bc_b3d2_58e1039816d5 {
            get {
                return ResourceManager.GetString("fced36cd-5e61-49bc-b3d2-58e1039816d5", resourceCulture);
            }
        }
        internal static string fcf36a32_0cf7_4194_90aa_6d7fbeb633a7 {
            get {
                return ResourceManager.GetString("fcf36a32-0cf7-4194-90aa-6d7fbeb633a7", resourceCulture);
            }
        }
        internal static string fcfeaf8f_7830_4469_a9b0_6918419245df {
            get {
                return ResourceManager.GetString("fcfeaf8f-7830-4469-a9b0-6918419245df", resourceCulture);
            }
        }
        internal static string fd02f5db_9ea9_4666_91a2_c68a4c2db317 {
            get {
                return ResourceManager.GetString("fd02f5db-9ea9-4666-91a2-c68a4c2db317", resourceCulture);
            }
        }
        internal static string fd037f2f_7343_40a8_9c81_75ea04faa74d {
            get {
                return ResourceManager.GetString("fd037f2f-7343-40a8-9c81-75ea04faa74d", resourceCulture);
            }
        }
        internal static string fd06e123_30c1_4453_91d0_010c144a6ccd {
            get {
                return ResourceManager.GetString("fd06e123-30c1-4453-91d0-010c144a6ccd", resourceCulture);
            }
        }
        internal static string fd08ab8f_81ee_4ff7_b4ec_ff4a7070e05f {
            get {
                return ResourceManager.GetString("fd08ab8f-81ee-4ff7-b4ec-ff4a7070e05f", resourceCulture);
            }
        }
        internal static string fd09c545_7b6c_4822_8523_774e208bd3be {
            get {
                return ResourceManager.GetString("fd09c545-7b6c-4822-8523-774e208bd3be", resourceCulture);
            }
        }
        internal static string fd0adb5b_117c_41de_b7e2_6a79989f7eeb {
            get {
                return ResourceManager.GetString("fd0adb5b-117c-41de-b7e2-6a79989f7eeb", resourceCulture);
            }
        }
        internal static string fd0f2237_56a9_41a2_a770_5ad18f9a6d51 {
            get {
                return ResourceManager.GetString("fd0f2237-56a9-41a2-a770-5ad18f9a6d51", resourceCulture);
            }
        }
        internal static string fd13c531_81e1_4eae_9d2b_9251853add17 {
            get {
                return ResourceManager.GetString("fd13c531-81e1-4eae-9d2b-9251853add17", resourceCulture);
            }
        }
        internal static string fd1db6e7_e9f1_4a54_8fd3_5ede9dc2eea8 {
            get {
                return ResourceManager.GetString("fd1db6e7-e9f1-4a54-8fd3-5ede9dc2eea8", resourceCulture);
            }
        }
        internal static string fd221ff6_6631_4c64_974b_186e400e3c8c {
            get {
                return ResourceManager.GetString("fd221ff6-6631-4c64-974b-186e400e3c8c", resourceCulture);
            }
        }
        internal static string fd299027_ad49_454f_9720_90f809f85bd4 {
            get {
                return ResourceManager.GetString("fd299027-ad49-454f-9720-90f809f85bd4", resourceCulture);
            }
        }
        internal static string fd36f921_2282_4274_bcae_879f03e2c958 {
            get {
                return ResourceManager.GetString("fd36f921-2282-4274-bcae-879f03e2c958", resourceCulture);
            }
        }
        internal static string fd38e1e9_3bb0_4659_a0e1_fe2b8e5b9f21 {
            get {
                return ResourceManager.GetString("fd38e1e9-3bb0-4659-a0e1-fe2b8e5b9f21", resourceCulture);
            }
        }
        internal static string fd397088_92f0_4cdc_ad8f_81640b23cb08 {
            get {
                return ResourceManager.GetString("fd397088-92f0-4cdc-ad8f-81640b23cb08", resourceCulture);
            }
        }
        internal static string fd416eaf_bc4b_4833_908e_869298e21d1f {
            get {
                return ResourceManager.GetString("fd416eaf-bc4b-4833-908e-869298e21d1f", resourceCulture);
            }
        }
        internal static string fd42cee1_8a06_4698_9010_18d0624603eb {
            get {
                return ResourceManager.GetString("fd42cee1-8a06-4698-9010-18d0624603eb", resourceCulture);
            }
        }
        internal static string fd436091_675d_435e_b717_44b905675e19 {
            get {
                return ResourceManager.GetString("fd436091-675d-435e-b717-44b905675e19", resourceCulture);
            }
        }
        internal static string fd43bb37_21b0_4f61_b10d_88c7ff5294c6 {
            get {
                return ResourceManager.GetString("fd43bb37-21b0-4f61-b10d-88c7ff5294c6", resourceCulture);
            }
        }
        internal static string fd48a9f8_3ee9_4e9c_9eba_43e25d747912 {
            get {
                return ResourceManager.GetString("fd48a9f8-3ee9-4e9c-9eba-43e25d747912", resourceCulture);
            }
        }
        internal static string fd53b3dc_3fd6_4d96_9893_e67691a6e031 {
            get {
                return ResourceManager.GetString("fd53b3dc-3fd6-4d96-9893-e67691a6e031", resourceCulture);
            }
        }
        internal static string fd5f1079_9710_4ff1_9810_d664b0a8b9d8 {
            get {
                return ResourceManager.GetString("fd5f1079-9710-4ff1-9810-d664b0a8b9d8", resourceCulture);
            }
        }
        internal static string fd6e2f94_e69f_4286_9a21_ff8e365b711c {
            get {
                return ResourceManager.GetString("fd6e2f94-e69f-4286-9a21-ff8e365b711c", resourceCulture);
            }
        }
        internal static string fd7335eb_7451_4160_88c5_91f32bf35e86 {
            get {
                return ResourceManager.GetString("fd7335eb-7451-4160-88c5-91f32bf35e86", resourceCulture);
            }
        }
        internal static string fd860fbf_c524_41c8_8eec_805cfec680b4 {
            get {
                return ResourceManager.GetString("fd860fbf-c524-41c8-8eec-805cfec680b4", resourceCulture);
            }
        }
        internal static string fd8983fe_9f53_49bd_8c9d_7cd636fd1887 {
            get {
                return ResourceManager.GetString("fd8983fe-9f53-49bd-8c9d-7cd636fd1887", resourceCulture);
            }
        }
        internal static string fd898d85_c2fd_44b3_a7dd_4ee5b120aab0 {
            get {
                return ResourceManager.GetString("fd898d85-c2fd-44b3-a7dd-4ee5b120aab0", resourceCulture);
            }
        }
        internal static string fd8b9ec8_8495_420f_8df4_de5f0bec64e6 {
            get {
                return ResourceManager.GetString("fd8b9ec8-8495-420f-8df4-de5f0bec64e6", resourceCulture);
            }
        }
        internal static string fd8fa83e_b864_4550_8827_48c9caa625d6 {
            get {
                return ResourceManager.GetString("fd8fa83e-b864-4550-8827-48c9caa625d6", resourceCulture);
            }
        }
        internal static string fd9199eb_e6b1_4080_ac9e_da0a501d56df {
            get {
                return ResourceManager.GetString("fd9199eb-e6b1-4080-ac9e-da0a501d56df", resourceCulture);
            }
        }
    }
}
