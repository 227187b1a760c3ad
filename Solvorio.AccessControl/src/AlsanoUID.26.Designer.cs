namespace Solvorio.AccessControl
{
    internal partial class AlsanoUID {

        internal static string _66dd7e32_85cd_494c_b134_1292470291a0 {
            get {
                return ResourceManager.GetString("66dd7e32-85cd-494c-b134-1292470291a0", resourceCulture);
            }
        }

        internal static string _66deccc0_25c9_4818_b35f_a207db33b01b {
            get {
                return ResourceManager.GetString("66deccc0-25c9-4818-b35f-a207db33b01b", resourceCulture);
            }
        }

        internal static string _66dfee18_4f23_48b7_a84c_d838aaa14c07 {
            get {
                return ResourceManager.GetString("66dfee18-4f23-48b7-a84c-d838aaa14c07", resourceCulture);
            }
        }

        internal static string _66e8cd12_8046_4c37_a9a5_97a74076a4e5 {
            get {
                return ResourceManager.GetString("66e8cd12-8046-4c37-a9a5-97a74076a4e5", resourceCulture);
            }
        }

        internal static string _66ef676e_2837_46ba_849a_c47c2340a376 {
            get {
                return ResourceManager.GetString("66ef676e-2837-46ba-849a-c47c2340a376", resourceCulture);
            }
        }

        internal static string _66efc5df_4f26_446f_b912_aaa9434e672a {
            get {
                return ResourceManager.GetString("66efc5df-4f26-446f-b912-aaa9434e672a", resourceCulture);
            }
        }

        internal static string _66f1f15d_9e3f_47de_8997_d8d2b39c49aa {
            get {
                return ResourceManager.GetString("66f1f15d-9e3f-47de-8997-d8d2b39c49aa", resourceCulture);
            }
        }

        internal static string _66f67131_8c8c_4fcb_9b39_f9b1b0c99185 {
            get {
                return ResourceManager.GetString("66f67131-8c8c-4fcb-9b39-f9b1b0c99185", resourceCulture);
            }
        }

        internal static string _66fd57e0_29f5_477d_b1b3_f89362bada6b {
            get {
                return ResourceManager.GetString("66fd57e0-29f5-477d-b1b3-f89362bada6b", resourceCulture);
            }
        }

        internal static string _670063f4_159b_4fbc_9ab5_c7a4ae175d9b {
            get {
                return ResourceManager.GetString("670063f4-159b-4fbc-9ab5-c7a4ae175d9b", resourceCulture);
            }
        }

        internal static string _67118b6f_86d6_42a5_af04_d40a7951ceca {
            get {
                return ResourceManager.GetString("67118b6f-86d6-42a5-af04-d40a7951ceca", resourceCulture);
            }
        }

        internal static string _672763b8_8028_4d40_a3cb_f0c5415285a1 {
            get {
                return ResourceManager.GetString("672763b8-8028-4d40-a3cb-f0c5415285a1", resourceCulture);
            }
        }

        internal static string _672b596b_14e7_428b_b1e7_34c39c2bb0b5 {
            get {
                return ResourceManager.GetString("672b596b-14e7-428b-b1e7-34c39c2bb0b5", resourceCulture);
            }
        }

        internal static string _672d605b_8344_4212_ad18_547796074abf {
            get {
                return ResourceManager.GetString("672d605b-8344-4212-ad18-547796074abf", resourceCulture);
            }
        }

        internal static string _672f09c2_9818_41ff_a3fc_43c2703ce9ee {
            get {
                return ResourceManager.GetString("672f09c2-9818-41ff-a3fc-43c2703ce9ee", resourceCulture);
            }
        }

        internal static string _6734ab16_bd6c_4aa9_a126_b816f2a565c8 {
            get {
                return ResourceManager.GetString("6734ab16-bd6c-4aa9-a126-b816f2a565c8", resourceCulture);
            }
        }

        internal static string _6736e2c7_7479_47b5_9b90_d2c84170f82a {
            get {
                return ResourceManager.GetString("6736e2c7-7479-47b5-9b90-d2c84170f82a", resourceCulture);
            }
        }

        internal static string _6741d087_4ef4_438c_acf9_7647d4b5ac54 {
            get {
                return ResourceManager.GetString("6741d087-4ef4-438c-acf9-7647d4b5ac54", resourceCulture);
            }
        }

        internal static string _67452953_e702_4ab4_a7bb_013798715eb4 {
            get {
                return ResourceManager.GetString("67452953-e702-4ab4-a7bb-013798715eb4", resourceCulture);
            }
        }

        internal static string _674f0240_dedb_41ab_99bb_ba76cb2bc1e9 {
            get {
                return ResourceManager.GetString("674f0240-dedb-41ab-99bb-ba76cb2bc1e9", resourceCulture);
            }
        }

        internal static string _6770c3f3_c65e_4b49_af1b_c6e3e5ea0476 {
            get {
                return ResourceManager.GetString("6770c3f3-c65e-4b49-af1b-c6e3e5ea0476", resourceCulture);
            }
        }

        internal static string _6770c4de_05a7_4d64_8f6f_71cb8abb05ea {
            get {
                return ResourceManager.GetString("6770c4de-05a7-4d64-8f6f-71cb8abb05ea", resourceCulture);
            }
        }

        internal static string _6773e2b5_e0e9_4c5c_8e4c_d8e4f87b1317 {
            get {
                return ResourceManager.GetString("6773e2b5-e0e9-4c5c-8e4c-d8e4f87b1317", resourceCulture);
            }
        }

        internal static string _67786ebf_286f_49df_9bd0_b78803a2e741 {
            get {
                return ResourceManager.GetString("67786ebf-286f-49df-9bd0-b78803a2e741", resourceCulture);
            }
        }

        internal static string _67799761_6f5c_456b_8e0a_db774edf9dc0 {
            get {
                return ResourceManager.GetString("67799761-6f5c-456b-8e0a-db774edf9dc0", resourceCulture);
            }
        }

        internal static string _6784a690_c9a8_450e_9d97_a0a5629697fa {
            get {
                return ResourceManager.GetString("6784a690-c9a8-450e-9d97-a0a5629697fa", resourceCulture);
            }
        }

        internal static string _67872f7e_27f9_4ef2_8b79_08b6766ab08e {
            get {
                return ResourceManager.GetString("67872f7e-27f9-4ef2-8b79-08b6766ab08e", resourceCulture);
            }
        }

        internal static string _678a97d6_2f50_4eca_84f1_9be92f943aee {
            get {
                return ResourceManager.GetString("678a97d6-2f50-4eca-84f1-9be92f943aee", resourceCulture);
            }
        }

        internal static string _678c934c_a54d_47d0_a4a0_cb87867ad1f8 {
            get {
                return ResourceManager.GetString("678c934c-a54d-47d0-a4a0-cb87867ad1f8", resourceCulture);
            }
        }

        internal static string _678ee3e0_0b62_4aa8_b4ee_69a80562e2d1 {
            get {
                return ResourceManager.GetString("678ee3e0-0b62-4aa8-b4ee-69a80562e2d1", resourceCulture);
            }
        }

        internal static string _67921a9a_a5d5_4f4c_8748_cf5883092cd5 {
            get {
                return ResourceManager.GetString("67921a9a-a5d5-4f4c-8748-cf5883092cd5", resourceCulture);
            }
        }

        internal static string _67962acc_7c34_41d9_842d_ffd25b9ed916 {
            get {
                return ResourceManager.GetString("67962acc-7c34-41d9-842d-ffd25b9ed916", resourceCulture);
            }
        }

        internal static string _67990212_9f21_473d_b9bd_9ea1f9461bc9 {
            get {
                return ResourceManager.GetString("67990212-9f21-473d-b9bd-9ea1f9461bc9", resourceCulture);
            }
        }

        internal static string _67a0eabe_e8be_48fa_a539_50a09d8ce659 {
            get {
                return ResourceManager.GetString("67a0eabe-e8be-48fa-a539-50a09d8ce659", resourceCulture);
            }
        }

        internal static string _67b3628e_5cfa_4d26_bc45_623d6dad880c {
            get {
                return ResourceManager.GetString("67b3628e-5cfa-4d26-bc45-623d6dad880c", resourceCulture);
            }
        }

        internal static string _67bd8bec_c9b4_4b44_9504_be9573440ce7 {
            get {
                return ResourceManager.GetString("67bd8bec-c9b4-4b44-9504-be9573440ce7", resourceCulture);
            }
        }

        internal static string _67bfcafd_cede_4cec_a698_185ee36508c0 {
            get {
                return ResourceManager.GetString("67bfcafd-cede-4cec-a698-185ee36508c0", resourceCulture);
            }
        }

        internal static string _67c5e882_b5b7_4d40_9791_05247cf3c187 {
            get {
                return ResourceManager.GetString("67c5e882-b5b7-4d40-9791-05247cf3c187", resourceCulture);
            }
        }

        internal static string _67da282d_f3cd_4da7_af10_bee0e847b56e {
            get {
                return ResourceManager.GetString("67da282d-f3cd-4da7-af10-bee0e847b56e", resourceCulture);
            }
        }

        internal static string _67e3a3ef_386b_4f49_997a_3935493dd36e {
            get {
                return ResourceManager.GetString("67e3a3ef-386b-4f49-997a-3935493dd36e", resourceCulture);
            }
        }

        internal static string _67e468c7_55b0_4464_94ac_cae767664c10 {
            get {
                return ResourceManager.GetString("67e468c7-55b0-4464-94ac-cae767664c10", resourceCulture);
            }
        }

        internal static string _67f1080b_767d_4665_b859_f0135a7cd974 {
            get {
                return ResourceManager.GetString("67f1080b-767d-4665-b859-f0135a7cd974", resourceCulture);
            }
        }

        internal static string _67fb5ba8_8fa3_460e_bfcd_593c3a3f1579 {
            get {
                return ResourceManager.GetString("67fb5ba8-8fa3-460e-bfcd-593c3a3f1579", resourceCulture);
            }
        }

        internal static string _67fc4420_f10a_45e5_9e54_b5ee732255cf {
            get {
                return ResourceManager.GetString("67fc4420-f10a-45e5-9e54-b5ee732255cf", resourceCulture);
            }
        }

        internal static string _6800ddf2_8da1_41e1_97ed_64024e339f5d {
            get {
                return ResourceManager.GetString("6800ddf2-8da1-41e1-97ed-64024e339f5d", resourceCulture);
            }
        }

        internal static string _6803428d_9dac_44eb_9494_2c75ab096a69 {
            get {
                return ResourceManager.GetString("6803428d-9dac-44eb-9494-2c75ab096a69", resourceCulture);
            }
        }

        internal static string _68044fe6_4d95_4faa_a89b_1ab2b317570f {
            get {
                return ResourceManager.GetString("68044fe6-4d95-4faa-a89b-1ab2b317570f", resourceCulture);
            }
        }

        internal static string _68051eb0_7441_408c_9128_4da390002e08 {
            get {
                return ResourceManager.GetString("68051eb0-7441-408c-9128-4da390002e08", resourceCulture);
            }
        }

        internal static string _68073b02_5937_4a5d_954d_2d3c106f9536 {
            get {
                return ResourceManager.GetString("68073b02-5937-4a5d-954d-2d3c106f9536", resourceCulture);
            }
        }

        internal static string _680a773c_25cc_42ab_99c3_df051af91b99 {
            get {
                return ResourceManager.GetString("680a773c-25cc-42ab-99c3-df051af91b99", resourceCulture);
            }
        }

        internal static string _680a9443_f18e_471c_8a5f_a869e1a47d28 {
            get {
                return ResourceManager.GetString("680a9443-f18e-471c-8a5f-a869e1a47d28", resourceCulture);
            }
        }

        internal static string _6816fd53_38d7_4246_aeff_8888da173b75 {
            get {
                return ResourceManager.GetString("6816fd53-38d7-4246-aeff-8888da173b75", resourceCulture);
            }
        }

        internal static string _682356cb_6dc6_40a7_af24_28b0f0440fce {
            get {
                return ResourceManager.GetString("682356cb-6dc6-40a7-af24-28b0f0440fce", resourceCulture);
            }
        }

        internal static string _6827610a_7c35_4029_8ef0_6d1f8f8bdff6 {
            get {
                return ResourceManager.GetString("6827610a-7c35-4029-8ef0-6d1f8f8bdff6", resourceCulture);
            }
        }

        internal static string _682833cd_33d2_4092_931a_96a9af125439 {
            get {
                return ResourceManager.GetString("682833cd-33d2-4092-931a-96a9af125439", resourceCulture);
            }
        }

        internal static string _682adb9b_8f33_447b_9168_e07f8e842d4c {
            get {
                return ResourceManager.GetString("682adb9b-8f33-447b-9168-e07f8e842d4c", resourceCulture);
            }
        }

        internal static string _682ce48c_b6de_49a7_b716_b07a2cb2fc9a {
            get {
                return ResourceManager.GetString("682ce48c-b6de-49a7-b716-b07a2cb2fc9a", resourceCulture);
            }
        }

        internal static string _682fc481_dad2_45f2_8fa7_5d23c70abbd5 {
            get {
                return ResourceManager.GetString("682fc481-dad2-45f2-8fa7-5d23c70abbd5", resourceCulture);
            }
        }

        internal static string _68333fe8_e1b0_436d_bb56_249ab042fa64 {
            get {
                return ResourceManager.GetString("68333fe8-e1b0-436d-bb56-249ab042fa64", resourceCulture);
            }
        }

        internal static string _6834f16e_4527_4842_8fea_284de3f41d0c {
            get {
                return ResourceManager.GetString("6834f16e-4527-4842-8fea-284de3f41d0c", resourceCulture);
            }
        }

        internal static string _6842da70_ec6c_4e02_9668_46585921676a {
            get {
                return ResourceManager.GetString("6842da70-ec6c-4e02-9668-46585921676a", resourceCulture);
            }
        }

        internal static string _68433cf5_cef8_4b20_bb47_e4a3f0d5cbdf {
            get {
                return ResourceManager.GetString("68433cf5-cef8-4b20-bb47-e4a3f0d5cbdf", resourceCulture);
            }
        }

        internal static string _6849ba7e_b4da_4e38_ad00_c44605782612 {
            get {
                return ResourceManager.GetString("6849ba7e-b4da-4e38-ad00-c44605782612", resourceCulture);
            }
        }

        internal static string _684d2f9e_3350_4385_b8bb_6d6eef66573e {
            get {
                return ResourceManager.GetString("684d2f9e-3350-4385-b8bb-6d6eef66573e", resourceCulture);
            }
        }

        internal static string _685f85d9_4928_435f_aff3_02f3484bb523 {
            get {
                return ResourceManager.GetString("685f85d9-4928-435f-aff3-02f3484bb523", resourceCulture);
            }
        }

        internal static string _68624d98_4085_4d21_8190_0524c4ea529b {
            get {
                return ResourceManager.GetString("68624d98-4085-4d21-8190-0524c4ea529b", resourceCulture);
            }
        }

        internal static string _686b3656_d2c1_47c0_a5fa_48f53b5a8e77 {
            get {
                return ResourceManager.GetString("686b3656-d2c1-47c0-a5fa-48f53b5a8e77", resourceCulture);
            }
        }

        internal static string _68765e73_d5fa_4d2c_a43f_b8d8af107d3a {
            get {
                return ResourceManager.GetString("68765e73-d5fa-4d2c-a43f-b8d8af107d3a", resourceCulture);
            }
        }

        internal static string _6876e1bc_11c5_4edb_b458_0257111fc7b5 {
            get {
                return ResourceManager.GetString("6876e1bc-11c5-4edb-b458-0257111fc7b5", resourceCulture);
            }
        }

        internal static string _687d76a6_05a4_4c0a_83b3_12ca31378037 {
            get {
                return ResourceManager.GetString("687d76a6-05a4-4c0a-83b3-12ca31378037", resourceCulture);
            }
        }

        internal static string _68848476_6fc5_4a9f_a5a8_884f117d7252 {
            get {
                return ResourceManager.GetString("68848476-6fc5-4a9f-a5a8-884f117d7252", resourceCulture);
            }
        }

        internal static string _68856acd_40b5_4a6f_8b60_42fc2f75b1bb {
            get {
                return ResourceManager.GetString("68856acd-40b5-4a6f-8b60-42fc2f75b1bb", resourceCulture);
            }
        }

        internal static string _68867ef4_bf4f_4c39_ab03_91c63c373e6e {
            get {
                return ResourceManager.GetString("68867ef4-bf4f-4c39-ab03-91c63c373e6e", resourceCulture);
            }
        }

        internal static string _688a6911_485c_47e1_ac37_047c891ffeec {
            get {
                return ResourceManager.GetString("688a6911-485c-47e1-ac37-047c891ffeec", resourceCulture);
            }
        }

        internal static string _688baa5c_c55b_4112_a89d_68535c3dbd50 {
            get {
                return ResourceManager.GetString("688baa5c-c55b-4112-a89d-68535c3dbd50", resourceCulture);
            }
        }

        internal static string _688df727_29e9_4eb9_a16b_ca155f4272ae {
            get {
                return ResourceManager.GetString("688df727-29e9-4eb9-a16b-ca155f4272ae", resourceCulture);
            }
        }

        internal static string _689529f2_18d0_404f_a565_71407bb3f54c {
            get {
                return ResourceManager.GetString("689529f2-18d0-404f-a565-71407bb3f54c", resourceCulture);
            }
        }

        internal static string _68a3f3c9_56c4_4b08_afb9_2d7d7a5494ae {
            get {
                return ResourceManager.GetString("68a3f3c9-56c4-4b08-afb9-2d7d7a5494ae", resourceCulture);
            }
        }

        internal static string _68a6bce5_478c_442d_8865_755e95a871eb {
            get {
                return ResourceManager.GetString("68a6bce5-478c-442d-8865-755e95a871eb", resourceCulture);
            }
        }

        internal static string _68a96cba_3fc4_4e60_a69e_48943ee662c7 {
            get {
                return ResourceManager.GetString("68a96cba-3fc4-4e60-a69e-48943ee662c7", resourceCulture);
            }
        }

        internal static string _68aa29d6_b8a4_4d96_a19d_5ca92bc4b13f {
            get {
                return ResourceManager.GetString("68aa29d6-b8a4-4d96-a19d-5ca92bc4b13f", resourceCulture);
            }
        }

        internal static string _68ae8b59_23c2_44c3_a985_19e63295833e {
            get {
                return ResourceManager.GetString("68ae8b59-23c2-44c3-a985-19e63295833e", resourceCulture);
            }
        }

        internal static string _68b56663_d7b5_48b7_9d18_3320546223e4 {
            get {
                return ResourceManager.GetString("68b56663-d7b5-48b7-9d18-3320546223e4", resourceCulture);
            }
        }

        internal static string _68bd0892_c117_46f6_9802_b90be00e62b2 {
            get {
                return ResourceManager.GetString("68bd0892-c117-46f6-9802-b90be00e62b2", resourceCulture);
            }
        }

        internal static string _68bd2be8_7f00_40d7_ad76_8ef5ef6b7b6d {
            get {
                return ResourceManager.GetString("68bd2be8-7f00-40d7-ad76-8ef5ef6b7b6d", resourceCulture);
            }
        }

        internal static string _68bdaaf0_910b_42c3_9eeb_0d1d1e0627fa {
            get {
                return ResourceManager.GetString("68bdaaf0-910b-42c3-9eeb-0d1d1e0627fa", resourceCulture);
            }
        }

        internal static string _68c155d2_2679_4c8b_b52e_3db3dc7d0db6 {
            get {
                return ResourceManager.GetString("68c155d2-2679-4c8b-b52e-3db3dc7d0db6", resourceCulture);
            }
        }

        internal static string _68c849f2_e8f7_4bb3_9ed2_2b267c13d460 {
            get {
                return ResourceManager.GetString("68c849f2-e8f7-4bb3-9ed2-2b267c13d460", resourceCulture);
            }
        }

        internal static string _68cae209_a0fd_4f7b_b881_028a217d251a {
            get {
                return ResourceManager.GetString("68cae209-a0fd-4f7b-b881-028a217d251a", resourceCulture);
            }
        }

        internal static string _68d2b038_bf45_49e2_92c7_e0e4381647e6 {
            get {
                return ResourceManager.GetString("68d2b038-bf45-49e2-92c7-e0e4381647e6", resourceCulture);
            }
        }

        internal static string _68d9fe43_5f2e_4164_8cf5_ba6979adbbd6 {
            get {
                return ResourceManager.GetString("68d9fe43-5f2e-4164-8cf5-ba6979adbbd6", resourceCulture);
            }
        }

        internal static string _68da31d7_aa24_4255_b72b_1b103857c9b0 {
            get {
                return ResourceManager.GetString("68da31d7-aa24-4255-b72b-1b103857c9b0", resourceCulture);
            }
        }

        internal static string _68e3484b_12ea_4ac3_97d3_824cf1417abd {
            get {
                return ResourceManager.GetString("68e3484b-12ea-4ac3-97d3-824cf1417abd", resourceCulture);
            }
        }

        internal static string _69095ef3_8194_4490_a709_889021cdde27 {
            get {
                return ResourceManager.GetString("69095ef3-8194-4490-a709-889021cdde27", resourceCulture);
            }
        }

        internal static string _691145c4_514b_41f7_b810_07eec67b5f3a {
            get {
                return ResourceManager.GetString("691145c4-514b-41f7-b810-07eec67b5f3a", resourceCulture);
            }
        }

        internal static string _69146e1a_f10a_43f7_9c36_6e0f450a7e8b {
            get {
                return ResourceManager.GetString("69146e1a-f10a-43f7-9c36-6e0f450a7e8b", resourceCulture);
            }
        }

        internal static string _691702d9_e9d7_4679_9a3e_f3468a8cc535 {
            get {
                return ResourceManager.GetString("691702d9-e9d7-4679-9a3e-f3468a8cc535", resourceCulture);
            }
        }

        internal static string _692381eb_f2df_4914_a759_079c36aadaf0 {
            get {
                return ResourceManager.GetString("692381eb-f2df-4914-a759-079c36aadaf0", resourceCulture);
            }
        }

        internal static string _6924e568_f36a_4299_a3a0_09f661eb2aed {
            get {
                return ResourceManager.GetString("6924e568-f36a-4299-a3a0-09f661eb2aed", resourceCulture);
            }
        }

        internal static string _69287300_d737_4fd8_bd76_563ec03c8031 {
            get {
                return ResourceManager.GetString("69287300-d737-4fd8-bd76-563ec03c8031", resourceCulture);
            }
        }

        internal static string _692f3c89_727e_49b2_8781_a650f98cc1d1 {
            get {
                return ResourceManager.GetString("692f3c89-727e-49b2-8781-a650f98cc1d1", resourceCulture);
            }
        }

        internal static string _6935e20f_3a50_48ff_bbb5_67ed28b8a652 {
            get {
                return ResourceManager.GetString("6935e20f-3a50-48ff-bbb5-67ed28b8a652", resourceCulture);
            }
        }

        internal static string _6939d13d_f463_4ad1_a707_65cfe3a7e4bc {
            get {
                return ResourceManager.GetString("6939d13d-f463-4ad1-a707-65cfe3a7e4bc", resourceCulture);
            }
        }

        internal static string _693ba435_d2c0_459d_9cda_872cd47e864f {
            get {
                return ResourceManager.GetString("693ba435-d2c0-459d-9cda-872cd47e864f", resourceCulture);
            }
        }

        internal static string _694023f5_aa4a_44ce_b19c_a14f0047e7f0 {
            get {
                return ResourceManager.GetString("694023f5-aa4a-44ce-b19c-a14f0047e7f0", resourceCulture);
            }
        }

        internal static string _69453163_eee5_4b53_9d59_346b3a738165 {
            get {
                return ResourceManager.GetString("69453163-eee5-4b53-9d59-346b3a738165", resourceCulture);
            }
        }

        internal static string _694a09c9_3be3_4748_a9cf_28a252938e4e {
            get {
                return ResourceManager.GetString("694a09c9-3be3-4748-a9cf-28a252938e4e", resourceCulture);
            }
        }

        internal static string _6959ecc7_56b8_4aed_abb3_fd86c0750372 {
            get {
                return ResourceManager.GetString("6959ecc7-56b8-4aed-abb3-fd86c0750372", resourceCulture);
            }
        }

        internal static string _695b5d75_e01d_48be_9ce9_6b680a8c8bc8 {
            get {
                return ResourceManager.GetString("695b5d75-e01d-48be-9ce9-6b680a8c8bc8", resourceCulture);
            }
        }

        internal static string _696b90eb_1a80_4c47_9f22_65314600027d {
            get {
                return ResourceManager.GetString("696b90eb-1a80-4c47-9f22-65314600027d", resourceCulture);
            }
        }

        internal static string _6974600b_b8b8_4c96_936d_5870a8c50573 {
            get {
                return ResourceManager.GetString("6974600b-b8b8-4c96-936d-5870a8c50573", resourceCulture);
            }
        }

        internal static string _69763f3d_e25e_491a_9efb_5a7cd47c91ce {
            get {
                return ResourceManager.GetString("69763f3d-e25e-491a-9efb-5a7cd47c91ce", resourceCulture);
            }
        }

        internal static string _697c27e6_133f_4c80_96bc_a81f23f168f3 {
            get {
                return ResourceManager.GetString("697c27e6-133f-4c80-96bc-a81f23f168f3", resourceCulture);
            }
        }

        internal static string _697cb027_f6cb_4adf_9d51_8559e401adc6 {
            get {
                return ResourceManager.GetString("697cb027-f6cb-4adf-9d51-8559e401adc6", resourceCulture);
            }
        }

        internal static string _699001ed_d6bb_45c4_801e_69c86e16948b {
            get {
                return ResourceManager.GetString("699001ed-d6bb-45c4-801e-69c86e16948b", resourceCulture);
            }
        }

        internal static string _6991a5c6_178a_4e42_ab42_775b00c96b98 {
            get {
                return ResourceManager.GetString("6991a5c6-178a-4e42-ab42-775b00c96b98", resourceCulture);
            }
        }

        internal static string _69987bb9_b5cf_4aec_959e_81a120af4129 {
            get {
                return ResourceManager.GetString("69987bb9-b5cf-4aec-959e-81a120af4129", resourceCulture);
            }
        }

        internal static string _69a75c71_b493_481c_b18b_33154349fdc0 {
            get {
                return ResourceManager.GetString("69a75c71-b493-481c-b18b-33154349fdc0", resourceCulture);
            }
        }

        internal static string _69a85fd8_2a08_42d4_8454_dc6c72e77cc5 {
            get {
                return ResourceManager.GetString("69a85fd8-2a08-42d4-8454-dc6c72e77cc5", resourceCulture);
            }
        }

        internal static string _69c90a7b_38a2_462c_b5b5_ca5a9f6023bf {
            get {
                return ResourceManager.GetString("69c90a7b-38a2-462c-b5b5-ca5a9f6023bf", resourceCulture);
            }
        }

        internal static string _69ca70de_5707_45c5_9545_9d91900cc555 {
            get {
                return ResourceManager.GetString("69ca70de-5707-45c5-9545-9d91900cc555", resourceCulture);
            }
        }

        internal static string _69e2ab79_2559_4427_aafb_0a8f0f87d18e {
            get {
                return ResourceManager.GetString("69e2ab79-2559-4427-aafb-0a8f0f87d18e", resourceCulture);
            }
        }

        internal static string _69ee8434_415d_4a5d_826e_7e28dfb5baea {
            get {
                return ResourceManager.GetString("69ee8434-415d-4a5d-826e-7e28dfb5baea", resourceCulture);
            }
        }

        internal static string _69eee6cd_1ba9_44b0_adcf_8995f9e46aab {
            get {
                return ResourceManager.GetString("69eee6cd-1ba9-44b0-adcf-8995f9e46aab", resourceCulture);
            }
        }

        internal static string _69efb494_18d5_4b16_8561_a6400c14f37b {
            get {
                return ResourceManager.GetString("69efb494-18d5-4b16-8561-a6400c14f37b", resourceCulture);
            }
        }

        internal static string _69f69cdd_123d_45c3_9cf1_ad9dd524d6ad {
            get {
                return ResourceManager.GetString("69f69cdd-123d-45c3-9cf1-ad9dd524d6ad", resourceCulture);
            }
        }

        internal static string _69f7114f_f24b_4a7e_98da_19d02ab634e1 {
            get {
                return ResourceManager.GetString("69f7114f-f24b-4a7e-98da-19d02ab634e1", resourceCulture);
            }
        }

        internal static string _69faf5ef_b5c1_42cd_ae1b_b530b3e44861 {
            get {
                return ResourceManager.GetString("69faf5ef-b5c1-42cd-ae1b-b530b3e44861", resourceCulture);
            }
        }

        internal static string _6a0633b7_5f54_4269_83ce_37a9be01c198 {
            get {
                return ResourceManager.GetString("6a0633b7-5f54-4269-83ce-37a9be01c198", resourceCulture);
            }
        }

        internal static string _6a0c18e5_de54_401a_bb11_3ec761174077 {
            get {
                return ResourceManager.GetString("6a0c18e5-de54-401a-bb11-3ec761174077", resourceCulture);
            }
        }

        internal static string _6a123a39_7030_4fb9_b088_567a9d2d936f {
            get {
                return ResourceManager.GetString("6a123a39-7030-4fb9-b088-567a9d2d936f", resourceCulture);
            }
        }

        internal static string _6a145ef2_4ecc_4bce_8f28_ebb8bcc6c242 {
            get {
                return ResourceManager.GetString("6a145ef2-4ecc-4bce-8f28-ebb8bcc6c242", resourceCulture);
            }
        }

        internal static string _6a167438_d2ef_4eac_af46_ed72ab613ab0 {
            get {
                return ResourceManager.GetString("6a167438-d2ef-4eac-af46-ed72ab613ab0", resourceCulture);
            }
        }

        internal static string _6a183330_e0a1_42db_b279_53da7cdb8215 {
            get {
                return ResourceManager.GetString("6a183330-e0a1-42db-b279-53da7cdb8215", resourceCulture);
            }
        }

        internal static string _6a2268da_cebe_485a_8b23_ac2f4a254d99 {
            get {
                return ResourceManager.GetString("6a2268da-cebe-485a-8b23-ac2f4a254d99", resourceCulture);
            }
        }

        internal static string _6a2cacbd_1fe5_4eac_b39b_d9cdf4b0febe {
            get {
                return ResourceManager.GetString("6a2cacbd-1fe5-4eac-b39b-d9cdf4b0febe", resourceCulture);
            }
        }

        internal static string _6a305313_94e9_41fa_8b59_9798687b1b1d {
            get {
                return ResourceManager.GetString("6a305313-94e9-41fa-8b59-9798687b1b1d", resourceCulture);
            }
        }

        internal static string _6a410980_1871_4d16_be95_1bd1c9fb29a4 {
            get {
                return ResourceManager.GetString("6a410980-1871-4d16-be95-1bd1c9fb29a4", resourceCulture);
            }
        }

        internal static string _6a42025f_2e8c_4a56_a122_1d30172e07fd {
            get {
                return ResourceManager.GetString("6a42025f-2e8c-4a56-a122-1d30172e07fd", resourceCulture);
            }
        }

        internal static string _6a44d605_346e_4503_80db_a8b4b8361e9a {
            get {
                return ResourceManager.GetString("6a44d605-346e-4503-80db-a8b4b8361e9a", resourceCulture);
            }
        }

        internal static string _6a4f4aee_1c2c_4409_bf06_ef8eacc518c6 {
            get {
                return ResourceManager.GetString("6a4f4aee-1c2c-4409-bf06-ef8eacc518c6", resourceCulture);
            }
        }

        internal static string _6a5083be_5a28_401f_8e7a_da12fdb728a2 {
            get {
                return ResourceManager.GetString("6a5083be-5a28-401f-8e7a-da12fdb728a2", resourceCulture);
            }
        }
    }
}
