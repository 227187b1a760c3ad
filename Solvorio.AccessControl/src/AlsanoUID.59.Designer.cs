namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {

        internal static string e6866740_a530_4fb2_82ed_86ace824cc5d {
            get {
                return ResourceManager.GetString("e6866740-a530-4fb2-82ed-86ace824cc5d", resourceCulture);
            }
        }
        
        internal static string e6908dfc_beba_40cb_a901_19007f55d4ba {
            get {
                return ResourceManager.GetString("e6908dfc-beba-40cb-a901-19007f55d4ba", resourceCulture);
            }
        }
        
        internal static string e69868c0_a8c3_4bcd_8ce4_adf32d1fbb17 {
            get {
                return ResourceManager.GetString("e69868c0-a8c3-4bcd-8ce4-adf32d1fbb17", resourceCulture);
            }
        }
        
        internal static string e69d60da_de0d_40be_b0d4_543d7b796fa7 {
            get {
                return ResourceManager.GetString("e69d60da-de0d-40be-b0d4-543d7b796fa7", resourceCulture);
            }
        }
        
        internal static string e69ec533_4a20_40f5_aef3_a1c70a656fa5 {
            get {
                return ResourceManager.GetString("e69ec533-4a20-40f5-aef3-a1c70a656fa5", resourceCulture);
            }
        }
        
        internal static string e6a59b3d_ceee_4b09_87d3_6e173d74f1c9 {
            get {
                return ResourceManager.GetString("e6a59b3d-ceee-4b09-87d3-6e173d74f1c9", resourceCulture);
            }
        }
        
        internal static string e6a7bc95_4051_4515_8c1f_bf3316f96ec3 {
            get {
                return ResourceManager.GetString("e6a7bc95-4051-4515-8c1f-bf3316f96ec3", resourceCulture);
            }
        }
        
        internal static string e6ab5f4c_8f56_4aa6_8fa8_4eff872bc369 {
            get {
                return ResourceManager.GetString("e6ab5f4c-8f56-4aa6-8fa8-4eff872bc369", resourceCulture);
            }
        }
        
        internal static string e6b96cd5_38d4_4df4_a6be_6df10af6cedb {
            get {
                return ResourceManager.GetString("e6b96cd5-38d4-4df4-a6be-6df10af6cedb", resourceCulture);
            }
        }
        
        internal static string e6ba2153_43ef_4c8f_abd5_e2a27ccdc2db {
            get {
                return ResourceManager.GetString("e6ba2153-43ef-4c8f-abd5-e2a27ccdc2db", resourceCulture);
            }
        }
        
        internal static string e6ba5c69_9624_457c_8ad6_20ee279f67e9 {
            get {
                return ResourceManager.GetString("e6ba5c69-9624-457c-8ad6-20ee279f67e9", resourceCulture);
            }
        }
        
        internal static string e6be5420_e767_4ff3_b69e_02f1bd121a10 {
            get {
                return ResourceManager.GetString("e6be5420-e767-4ff3-b69e-02f1bd121a10", resourceCulture);
            }
        }
        
        internal static string e6c21acb_fe5b_43cf_a3ab_4413a5156aa8 {
            get {
                return ResourceManager.GetString("e6c21acb-fe5b-43cf-a3ab-4413a5156aa8", resourceCulture);
            }
        }
        
        internal static string e6c2c9f6_8fb5_49c9_a16d_fce12ca18f72 {
            get {
                return ResourceManager.GetString("e6c2c9f6-8fb5-49c9-a16d-fce12ca18f72", resourceCulture);
            }
        }
        
        internal static string e6c39a9d_8ac4_4402_a01a_5cc37a4f4b27 {
            get {
                return ResourceManager.GetString("e6c39a9d-8ac4-4402-a01a-5cc37a4f4b27", resourceCulture);
            }
        }
        
        internal static string e6c70e62_449d_4963_8103_cd1fdab7a820 {
            get {
                return ResourceManager.GetString("e6c70e62-449d-4963-8103-cd1fdab7a820", resourceCulture);
            }
        }
        
        internal static string e6ca661a_4cda_4b80_93c2_dc8dcf176b1c {
            get {
                return ResourceManager.GetString("e6ca661a-4cda-4b80-93c2-dc8dcf176b1c", resourceCulture);
            }
        }
        
        internal static string e6d67277_a84c_4a9a_809a_4515052460c4 {
            get {
                return ResourceManager.GetString("e6d67277-a84c-4a9a-809a-4515052460c4", resourceCulture);
            }
        }
        
        internal static string e6de0a4a_a391_43de_8651_3bd8766e6297 {
            get {
                return ResourceManager.GetString("e6de0a4a-a391-43de-8651-3bd8766e6297", resourceCulture);
            }
        }
        
        internal static string e6e0b4f0_319a_4600_8a38_17f7f2b7ac55 {
            get {
                return ResourceManager.GetString("e6e0b4f0-319a-4600-8a38-17f7f2b7ac55", resourceCulture);
            }
        }
        
        internal static string e6eee440_c929_444b_a49a_1bd83fa19994 {
            get {
                return ResourceManager.GetString("e6eee440-c929-444b-a49a-1bd83fa19994", resourceCulture);
            }
        }
        
        internal static string e6f1ebcb_87a2_4433_b2b9_44a2b3eb7c0a {
            get {
                return ResourceManager.GetString("e6f1ebcb-87a2-4433-b2b9-44a2b3eb7c0a", resourceCulture);
            }
        }
        
        internal static string e6f22bf7_cd4e_4062_95c9_72565275c3ab {
            get {
                return ResourceManager.GetString("e6f22bf7-cd4e-4062-95c9-72565275c3ab", resourceCulture);
            }
        }
        
        internal static string e6f2e491_72f8_42a9_91ee_7c7ec5570f49 {
            get {
                return ResourceManager.GetString("e6f2e491-72f8-42a9-91ee-7c7ec5570f49", resourceCulture);
            }
        }
        
        internal static string e6f49538_ef88_4b2e_90b7_5c21fdce1566 {
            get {
                return ResourceManager.GetString("e6f49538-ef88-4b2e-90b7-5c21fdce1566", resourceCulture);
            }
        }
        
        internal static string e6f6aed6_309c_452c_88cf_adfa4e855e66 {
            get {
                return ResourceManager.GetString("e6f6aed6-309c-452c-88cf-adfa4e855e66", resourceCulture);
            }
        }
        
        internal static string e710d9fc_8dd2_4f77_b1bd_84c4766a6f94 {
            get {
                return ResourceManager.GetString("e710d9fc-8dd2-4f77-b1bd-84c4766a6f94", resourceCulture);
            }
        }
        
        internal static string e71debbe_c3ba_4f39_a118_f3b081b58d66 {
            get {
                return ResourceManager.GetString("e71debbe-c3ba-4f39-a118-f3b081b58d66", resourceCulture);
            }
        }
        
        internal static string e721f982_b785_4c6f_a8fc_7ecb8e24bf6a {
            get {
                return ResourceManager.GetString("e721f982-b785-4c6f-a8fc-7ecb8e24bf6a", resourceCulture);
            }
        }
        
        internal static string e72898ef_95b3_4215_bab3_66e40cb3c1eb {
            get {
                return ResourceManager.GetString("e72898ef-95b3-4215-bab3-66e40cb3c1eb", resourceCulture);
            }
        }
        
        internal static string e72c8f51_c743_4e72_b300_1ae7b161ca7b {
            get {
                return ResourceManager.GetString("e72c8f51-c743-4e72-b300-1ae7b161ca7b", resourceCulture);
            }
        }
        
        internal static string e738af19_0691_4da2_b9fa_97810246ebf4 {
            get {
                return ResourceManager.GetString("e738af19-0691-4da2-b9fa-97810246ebf4", resourceCulture);
            }
        }
        
        internal static string e73b5adf_550a_444b_8de3_76e8a98b30b6 {
            get {
                return ResourceManager.GetString("e73b5adf-550a-444b-8de3-76e8a98b30b6", resourceCulture);
            }
        }
        
        internal static string e73b7398_38dd_4ba7_a217_4e681fe5565a {
            get {
                return ResourceManager.GetString("e73b7398-38dd-4ba7-a217-4e681fe5565a", resourceCulture);
            }
        }
        
        internal static string e742362f_b0b0_4d38_839d_9f8b9991f2c2 {
            get {
                return ResourceManager.GetString("e742362f-b0b0-4d38-839d-9f8b9991f2c2", resourceCulture);
            }
        }
        
        internal static string e7430995_ca04_485c_8b84_2776848b49df {
            get {
                return ResourceManager.GetString("e7430995-ca04-485c-8b84-2776848b49df", resourceCulture);
            }
        }
        
        internal static string e748eef6_b102_4c2f_a4c8_e63e365d20ac {
            get {
                return ResourceManager.GetString("e748eef6-b102-4c2f-a4c8-e63e365d20ac", resourceCulture);
            }
        }
        
        internal static string e74a7ab9_c0f6_4910_8d28_b1c50009dd44 {
            get {
                return ResourceManager.GetString("e74a7ab9-c0f6-4910-8d28-b1c50009dd44", resourceCulture);
            }
        }
        
        internal static string e756ec43_e81e_47da_8c76_4ebb188f8025 {
            get {
                return ResourceManager.GetString("e756ec43-e81e-47da-8c76-4ebb188f8025", resourceCulture);
            }
        }
        
        internal static string e756eda1_c801_458d_b0ab_a7cce2625545 {
            get {
                return ResourceManager.GetString("e756eda1-c801-458d-b0ab-a7cce2625545", resourceCulture);
            }
        }
        
        internal static string e75c3139_4cb2_42e7_8fd9_b1e26e5af960 {
            get {
                return ResourceManager.GetString("e75c3139-4cb2-42e7-8fd9-b1e26e5af960", resourceCulture);
            }
        }
        
        internal static string e75f8ccb_ea94_4b2c_a875_41087d589641 {
            get {
                return ResourceManager.GetString("e75f8ccb-ea94-4b2c-a875-41087d589641", resourceCulture);
            }
        }
        
        internal static string e76095bb_9a15_40bb_9b6c_c5c025d1fd09 {
            get {
                return ResourceManager.GetString("e76095bb-9a15-40bb-9b6c-c5c025d1fd09", resourceCulture);
            }
        }
        
        internal static string e7613de1_6747_48be_90f1_6e424dc37846 {
            get {
                return ResourceManager.GetString("e7613de1-6747-48be-90f1-6e424dc37846", resourceCulture);
            }
        }
        
        internal static string e76d30a2_4e4c_4f1d_98fc_abfa4ac9fb93 {
            get {
                return ResourceManager.GetString("e76d30a2-4e4c-4f1d-98fc-abfa4ac9fb93", resourceCulture);
            }
        }
        
        internal static string e76d4f05_0317_4adc_8112_bb639b574485 {
            get {
                return ResourceManager.GetString("e76d4f05-0317-4adc-8112-bb639b574485", resourceCulture);
            }
        }
        
        internal static string e76e1301_efbb_4fa7_9d0e_67c6eb04e363 {
            get {
                return ResourceManager.GetString("e76e1301-efbb-4fa7-9d0e-67c6eb04e363", resourceCulture);
            }
        }
        
        internal static string e77ef2a9_4a78_42d9_bae9_8a289ccb8148 {
            get {
                return ResourceManager.GetString("e77ef2a9-4a78-42d9-bae9-8a289ccb8148", resourceCulture);
            }
        }
        
        internal static string e77f2e59_8396_4d79_8cc9_fad0c9f4531e {
            get {
                return ResourceManager.GetString("e77f2e59-8396-4d79-8cc9-fad0c9f4531e", resourceCulture);
            }
        }
        
        internal static string e78291c9_4f00_4bac_a875_662fa5db3e66 {
            get {
                return ResourceManager.GetString("e78291c9-4f00-4bac-a875-662fa5db3e66", resourceCulture);
            }
        }
        
        internal static string e78cd44f_3647_432d_8ccc_84863b44db66 {
            get {
                return ResourceManager.GetString("e78cd44f-3647-432d-8ccc-84863b44db66", resourceCulture);
            }
        }
        
        internal static string e79f6961_0704_486a_84a7_dce9950d8542 {
            get {
                return ResourceManager.GetString("e79f6961-0704-486a-84a7-dce9950d8542", resourceCulture);
            }
        }
        
        internal static string e7a10752_a219_4369_ad9d_1730677c92c1 {
            get {
                return ResourceManager.GetString("e7a10752-a219-4369-ad9d-1730677c92c1", resourceCulture);
            }
        }
        
        internal static string e7a223e0_e9e0_4fc7_82e0_1f3f1b367dd0 {
            get {
                return ResourceManager.GetString("e7a223e0-e9e0-4fc7-82e0-1f3f1b367dd0", resourceCulture);
            }
        }
        
        internal static string e7a5eabc_7525_4c75_b1fb_ff1fa11dcf0e {
            get {
                return ResourceManager.GetString("e7a5eabc-7525-4c75-b1fb-ff1fa11dcf0e", resourceCulture);
            }
        }
        
        internal static string e7a9b6fd_2a58_487d_9be9_e61719d10529 {
            get {
                return ResourceManager.GetString("e7a9b6fd-2a58-487d-9be9-e61719d10529", resourceCulture);
            }
        }
        
        internal static string e7af1066_00c9_49c2_824b_ec1335b64a06 {
            get {
                return ResourceManager.GetString("e7af1066-00c9-49c2-824b-ec1335b64a06", resourceCulture);
            }
        }
        
        internal static string e7b98470_34ba_4e38_932f_9fa3d7188bcb {
            get {
                return ResourceManager.GetString("e7b98470-34ba-4e38-932f-9fa3d7188bcb", resourceCulture);
            }
        }
        
        internal static string e7be0738_8136_4505_8bb9_dfbd665d30e3 {
            get {
                return ResourceManager.GetString("e7be0738-8136-4505-8bb9-dfbd665d30e3", resourceCulture);
            }
        }
        
        internal static string e7c7ea67_af4d_4586_ada7_49b1360f1fa4 {
            get {
                return ResourceManager.GetString("e7c7ea67-af4d-4586-ada7-49b1360f1fa4", resourceCulture);
            }
        }
        
        internal static string e7d7bf14_b363_4d42_8d90_09698cfe17fd {
            get {
                return ResourceManager.GetString("e7d7bf14-b363-4d42-8d90-09698cfe17fd", resourceCulture);
            }
        }
        
        internal static string e7d88539_c5d1_45f7_8708_814232108dbb {
            get {
                return ResourceManager.GetString("e7d88539-c5d1-45f7-8708-814232108dbb", resourceCulture);
            }
        }
        
        internal static string e7dbe9cc_66a7_45cb_a8fd_9e4a0095985c {
            get {
                return ResourceManager.GetString("e7dbe9cc-66a7-45cb-a8fd-9e4a0095985c", resourceCulture);
            }
        }
        
        internal static string e7dc4ad3_4cef_49c2_a419_d5b5e29aecc9 {
            get {
                return ResourceManager.GetString("e7dc4ad3-4cef-49c2-a419-d5b5e29aecc9", resourceCulture);
            }
        }
        
        internal static string e7ea14ae_63d7_4a5d_879f_0a788524ae13 {
            get {
                return ResourceManager.GetString("e7ea14ae-63d7-4a5d-879f-0a788524ae13", resourceCulture);
            }
        }
        
        internal static string e7eab66f_8cdc_4dfc_add8_b457dbee7134 {
            get {
                return ResourceManager.GetString("e7eab66f-8cdc-4dfc-add8-b457dbee7134", resourceCulture);
            }
        }
        
        internal static string e7fc93dc_ff7b_47a1_90cb_0b1f77694124 {
            get {
                return ResourceManager.GetString("e7fc93dc-ff7b-47a1-90cb-0b1f77694124", resourceCulture);
            }
        }
        
        internal static string e7fe2242_e448_4250_951a_8b635034df62 {
            get {
                return ResourceManager.GetString("e7fe2242-e448-4250-951a-8b635034df62", resourceCulture);
            }
        }
        
        internal static string e8022131_edb2_4a4a_b6ca_64fb59d88c21 {
            get {
                return ResourceManager.GetString("e8022131-edb2-4a4a-b6ca-64fb59d88c21", resourceCulture);
            }
        }
        
        internal static string e8104106_faa0_492c_a5a2_c1359af0922d {
            get {
                return ResourceManager.GetString("e8104106-faa0-492c-a5a2-c1359af0922d", resourceCulture);
            }
        }
        
        internal static string e8122dbd_3f93_4301_b5e1_142aefe76e24 {
            get {
                return ResourceManager.GetString("e8122dbd-3f93-4301-b5e1-142aefe76e24", resourceCulture);
            }
        }
        
        internal static string e81285c8_1cf9_4811_928d_449c1c004e41 {
            get {
                return ResourceManager.GetString("e81285c8-1cf9-4811-928d-449c1c004e41", resourceCulture);
            }
        }
        
        internal static string e824bb6b_18b8_4aaa_928f_dd837dd32033 {
            get {
                return ResourceManager.GetString("e824bb6b-18b8-4aaa-928f-dd837dd32033", resourceCulture);
            }
        }
        
        internal static string e82ab692_dfcd_47cd_8a06_bf22b9728cff {
            get {
                return ResourceManager.GetString("e82ab692-dfcd-47cd-8a06-bf22b9728cff", resourceCulture);
            }
        }
        
        internal static string e83258e9_9138_4522_9124_d75ec9579640 {
            get {
                return ResourceManager.GetString("e83258e9-9138-4522-9124-d75ec9579640", resourceCulture);
            }
        }
        
        internal static string e835789c_e5da_4963_b69b_897008cfa6bc {
            get {
                return ResourceManager.GetString("e835789c-e5da-4963-b69b-897008cfa6bc", resourceCulture);
            }
        }
        
        internal static string e83f5a42_0834_4faa_80a5_ab3f7f2fe845 {
            get {
                return ResourceManager.GetString("e83f5a42-0834-4faa-80a5-ab3f7f2fe845", resourceCulture);
            }
        }
        
        internal static string e846b1ce_06d3_4130_a24c_f307f068541b {
            get {
                return ResourceManager.GetString("e846b1ce-06d3-4130-a24c-f307f068541b", resourceCulture);
            }
        }
        
        internal static string e84716b8_51cf_45f0_975b_e707a8a938ff {
            get {
                return ResourceManager.GetString("e84716b8-51cf-45f0-975b-e707a8a938ff", resourceCulture);
            }
        }
        
        internal static string e84e0e2d_e290_4032_b13d_b1ef3187e6c7 {
            get {
                return ResourceManager.GetString("e84e0e2d-e290-4032-b13d-b1ef3187e6c7", resourceCulture);
            }
        }
        
        internal static string e85b6901_4748_485e_955e_b3489ac07fc0 {
            get {
                return ResourceManager.GetString("e85b6901-4748-485e-955e-b3489ac07fc0", resourceCulture);
            }
        }
        
        internal static string e8645925_ecc0_4200_a9bf_00c80761c793 {
            get {
                return ResourceManager.GetString("e8645925-ecc0-4200-a9bf-00c80761c793", resourceCulture);
            }
        }
        
        internal static string e8682917_b689_4111_aaae_11d54d6dcc99 {
            get {
                return ResourceManager.GetString("e8682917-b689-4111-aaae-11d54d6dcc99", resourceCulture);
            }
        }
        
        internal static string e870340d_411d_49bd_8e7e_6d912ec1f573 {
            get {
                return ResourceManager.GetString("e870340d-411d-49bd-8e7e-6d912ec1f573", resourceCulture);
            }
        }
        
        internal static string e873dcdc_b2ff_442a_8a31_86c3f254be9d {
            get {
                return ResourceManager.GetString("e873dcdc-b2ff-442a-8a31-86c3f254be9d", resourceCulture);
            }
        }
        
        internal static string e87665ad_ac53_473a_904d_da2a53d8d0cd {
            get {
                return ResourceManager.GetString("e87665ad-ac53-473a-904d-da2a53d8d0cd", resourceCulture);
            }
        }
        
        internal static string e876a97f_dc0a_48d1_9df2_28cf2f5fe903 {
            get {
                return ResourceManager.GetString("e876a97f-dc0a-48d1-9df2-28cf2f5fe903", resourceCulture);
            }
        }
        
        internal static string e87d3f13_c945_4ae3_9ff7_17d7201ba15a {
            get {
                return ResourceManager.GetString("e87d3f13-c945-4ae3-9ff7-17d7201ba15a", resourceCulture);
            }
        }
        
        internal static string e88cddc6_2542_4e50_bd81_dc42cd5a4f35 {
            get {
                return ResourceManager.GetString("e88cddc6-2542-4e50-bd81-dc42cd5a4f35", resourceCulture);
            }
        }
        
        internal static string e891fde0_dd12_4cc9_888a_b675f1fc364b {
            get {
                return ResourceManager.GetString("e891fde0-dd12-4cc9-888a-b675f1fc364b", resourceCulture);
            }
        }
        
        internal static string e893ce29_2293_4630_b51d_941d01c55c5f {
            get {
                return ResourceManager.GetString("e893ce29-2293-4630-b51d-941d01c55c5f", resourceCulture);
            }
        }
        
        internal static string e8a4b7dd_a8f5_4f20_933d_a04f8db834c2 {
            get {
                return ResourceManager.GetString("e8a4b7dd-a8f5-4f20-933d-a04f8db834c2", resourceCulture);
            }
        }
        
        internal static string e8a94e4e_b24b_4672_ae4e_328b99c48344 {
            get {
                return ResourceManager.GetString("e8a94e4e-b24b-4672-ae4e-328b99c48344", resourceCulture);
            }
        }
        
        internal static string e8b9bbcc_77a6_4f06_995b_034b02d2ad33 {
            get {
                return ResourceManager.GetString("e8b9bbcc-77a6-4f06-995b-034b02d2ad33", resourceCulture);
            }
        }
        
        internal static string e8bd0bd3_8245_48f8_8315_28dd764e3229 {
            get {
                return ResourceManager.GetString("e8bd0bd3-8245-48f8-8315-28dd764e3229", resourceCulture);
            }
        }
        
        internal static string e8bfaaed_1283_46b8_8285_076bce3bc5e9 {
            get {
                return ResourceManager.GetString("e8bfaaed-1283-46b8-8285-076bce3bc5e9", resourceCulture);
            }
        }
        
        internal static string e8c585bd_6cc5_48a8_bf38_f95c8a2d9106 {
            get {
                return ResourceManager.GetString("e8c585bd-6cc5-48a8-bf38-f95c8a2d9106", resourceCulture);
            }
        }
        
        internal static string e8c92f33_2fab_478a_ad30_c536b8c31138 {
            get {
                return ResourceManager.GetString("e8c92f33-2fab-478a-ad30-c536b8c31138", resourceCulture);
            }
        }
        
        internal static string e8cf4a58_022e_479c_968f_80f3ec5a1164 {
            get {
                return ResourceManager.GetString("e8cf4a58-022e-479c-968f-80f3ec5a1164", resourceCulture);
            }
        }
        
        internal static string e8d281cf_8490_449d_b02c_3c028571097b {
            get {
                return ResourceManager.GetString("e8d281cf-8490-449d-b02c-3c028571097b", resourceCulture);
            }
        }
        
        internal static string e8e025e5_2e86_4caf_b593_f0fee8fcad13 {
            get {
                return ResourceManager.GetString("e8e025e5-2e86-4caf-b593-f0fee8fcad13", resourceCulture);
            }
        }
        
        internal static string e8e93e12_0f4e_4469_9812_e37f56a10ee3 {
            get {
                return ResourceManager.GetString("e8e93e12-0f4e-4469-9812-e37f56a10ee3", resourceCulture);
            }
        }
        
        internal static string e907cb5f_0f8e_4098_83cf_9fb99f1723c0 {
            get {
                return ResourceManager.GetString("e907cb5f-0f8e-4098-83cf-9fb99f1723c0", resourceCulture);
            }
        }
        
        internal static string e916ee40_d7d2_4c85_8830_db087560e19b {
            get {
                return ResourceManager.GetString("e916ee40-d7d2-4c85-8830-db087560e19b", resourceCulture);
            }
        }
        
        internal static string e91befba_775d_4771_a14f_adcae29f48ba {
            get {
                return ResourceManager.GetString("e91befba-775d-4771-a14f-adcae29f48ba", resourceCulture);
            }
        }
        
        internal static string e920dfe0_d20b_42cf_a7f4_e2a4c918a771 {
            get {
                return ResourceManager.GetString("e920dfe0-d20b-42cf-a7f4-e2a4c918a771", resourceCulture);
            }
        }
        
        internal static string e922dd76_3ff1_4ac2_bccb_418049718a36 {
            get {
                return ResourceManager.GetString("e922dd76-3ff1-4ac2-bccb-418049718a36", resourceCulture);
            }
        }
        
        internal static string e923891c_3c2e_473c_82df_6c3dbddcb557 {
            get {
                return ResourceManager.GetString("e923891c-3c2e-473c-82df-6c3dbddcb557", resourceCulture);
            }
        }
        
        internal static string e9263384_6ab0_420c_b37e_1a050f029124 {
            get {
                return ResourceManager.GetString("e9263384-6ab0-420c-b37e-1a050f029124", resourceCulture);
            }
        }
        
        internal static string e926de90_23c9_4bdf_b207_5bf32d3c3a96 {
            get {
                return ResourceManager.GetString("e926de90-23c9-4bdf-b207-5bf32d3c3a96", resourceCulture);
            }
        }
        
        internal static string e92db4dd_e601_4da2_aec8_afbef2c57cc5 {
            get {
                return ResourceManager.GetString("e92db4dd-e601-4da2-aec8-afbef2c57cc5", resourceCulture);
            }
        }
        
        internal static string e935916a_ddcc_44a6_a9b3_25c56c57f174 {
            get {
                return ResourceManager.GetString("e935916a-ddcc-44a6-a9b3-25c56c57f174", resourceCulture);
            }
        }
        
        internal static string e940da2f_6a68_4c2e_9e7e_a8b8f60aaefe {
            get {
                return ResourceManager.GetString("e940da2f-6a68-4c2e-9e7e-a8b8f60aaefe", resourceCulture);
            }
        }
        
        internal static string e94a2157_49f0_4ee4_8363_7e007aabb3d9 {
            get {
                return ResourceManager.GetString("e94a2157-49f0-4ee4-8363-7e007aabb3d9", resourceCulture);
            }
        }
        
        internal static string e955a01a_9560_41b9_94fe_29a5488f066a {
            get {
                return ResourceManager.GetString("e955a01a-9560-41b9-94fe-29a5488f066a", resourceCulture);
            }
        }
        
        internal static string e965f2a2_baff_4c3b_9d0d_b59a8ebdae07 {
            get {
                return ResourceManager.GetString("e965f2a2-baff-4c3b-9d0d-b59a8ebdae07", resourceCulture);
            }
        }
        
        internal static string e9707bb0_f363_4835_bb9e_ca39d34ed161 {
            get {
                return ResourceManager.GetString("e9707bb0-f363-4835-bb9e-ca39d34ed161", resourceCulture);
            }
        }
        
        internal static string e9807646_3922_4caa_8436_0dfa1fbd1822 {
            get {
                return ResourceManager.GetString("e9807646-3922-4caa-8436-0dfa1fbd1822", resourceCulture);
            }
        }
        
        internal static string e987cafd_c4af_46b6_9a15_819f4abe78b2 {
            get {
                return ResourceManager.GetString("e987cafd-c4af-46b6-9a15-819f4abe78b2", resourceCulture);
            }
        }
        
        internal static string e98922db_93b9_4e49_bbe5_d5d03ff229d8 {
            get {
                return ResourceManager.GetString("e98922db-93b9-4e49-bbe5-d5d03ff229d8", resourceCulture);
            }
        }
        
        internal static string e98963fd_2ac5_41c3_a173_d9d54104d8e1 {
            get {
                return ResourceManager.GetString("e98963fd-2ac5-41c3-a173-d9d54104d8e1", resourceCulture);
            }
        }
        
        internal static string e99537ed_2646_4132_bd32_a5bd4bd8effb {
            get {
                return ResourceManager.GetString("e99537ed-2646-4132-bd32-a5bd4bd8effb", resourceCulture);
            }
        }
        
        internal static string e9a3e0b0_747a_464f_a036_ee23914aa70e {
            get {
                return ResourceManager.GetString("e9a3e0b0-747a-464f-a036-ee23914aa70e", resourceCulture);
            }
        }
        
        internal static string e9a54a87_7ac1_408e_a606_5d2d7f159123 {
            get {
                return ResourceManager.GetString("e9a54a87-7ac1-408e-a606-5d2d7f159123", resourceCulture);
            }
        }
        
        internal static string e9b9e9d9_e76e_4649_97de_3fc734b7d5bf {
            get {
                return ResourceManager.GetString("e9b9e9d9-e76e-4649-97de-3fc734b7d5bf", resourceCulture);
            }
        }
        
        internal static string e9bd2df8_2bfb_4843_9602_d4a748d6b792 {
            get {
                return ResourceManager.GetString("e9bd2df8-2bfb-4843-9602-d4a748d6b792", resourceCulture);
            }
        }
        
        internal static string e9bd736c_25b3_4fbb_a5d1_34734c77900d {
            get {
                return ResourceManager.GetString("e9bd736c-25b3-4fbb-a5d1-34734c77900d", resourceCulture);
            }
        }
        
        internal static string e9d89857_f59b_4d68_8793_bbca7d950374 {
            get {
                return ResourceManager.GetString("e9d89857-f59b-4d68-8793-bbca7d950374", resourceCulture);
            }
        }
        
        internal static string e9d8fbd2_bc11_4869_a1a7_3da7cc977330 {
            get {
                return ResourceManager.GetString("e9d8fbd2-bc11-4869-a1a7-3da7cc977330", resourceCulture);
            }
        }
        
        internal static string e9dbdd26_a225_42b7_b4ee_1ecf9c9e6374 {
            get {
                return ResourceManager.GetString("e9dbdd26-a225-42b7-b4ee-1ecf9c9e6374", resourceCulture);
            }
        }
        
        internal static string e9dc3826_b601_45e0_8ab1_559350fd64d7 {
            get {
                return ResourceManager.GetString("e9dc3826-b601-45e0-8ab1-559350fd64d7", resourceCulture);
            }
        }
        
        internal static string e9e5fc2e_0c8d_42db_bedc_6661d87e7d19 {
            get {
                return ResourceManager.GetString("e9e5fc2e-0c8d-42db-bedc-6661d87e7d19", resourceCulture);
            }
        }
        
        internal static string e9e912ca_3059_4573_82c4_87bede7173da {
            get {
                return ResourceManager.GetString("e9e912ca-3059-4573-82c4-87bede7173da", resourceCulture);
            }
        }
        
        internal static string e9f53258_b1f5_4c34_91e7_206e8a53df64 {
            get {
                return ResourceManager.GetString("e9f53258-b1f5-4c34-91e7-206e8a53df64", resourceCulture);
            }
        }
        
        internal static string ea003b20_e1b1_42de_bc48_ad16faafe9b2 {
            get {
                return ResourceManager.GetString("ea003b20-e1b1-42de-bc48-ad16faafe9b2", resourceCulture);
            }
        }
        
        internal static string ea046a93_b57d_41be_9ee0_f72dea0718e0 {
            get {
                return ResourceManager.GetString("ea046a93-b57d-41be-9ee0-f72dea0718e0", resourceCulture);
            }
        }
        
        internal static string ea0918a4_a504_4370_8ff6_9feee05f80ff {
            get {
                return ResourceManager.GetString("ea0918a4-a504-4370-8ff6-9feee05f80ff", resourceCulture);
            }
        }
        
        internal static string ea104547_5e69_4db9_9c10_223190335121 {
            get {
                return ResourceManager.GetString("ea104547-5e69-4db9-9c10-223190335121", resourceCulture);
            }
        }
        
        internal static string ea16944c_9d6a_48a4_8418_be96c8e92937 {
            get {
                return ResourceManager.GetString("ea16944c-9d6a-48a4-8418-be96c8e92937", resourceCulture);
            }
        }
        
        internal static string ea1b55da_990d_414f_9b64_d8103a6550bf {
            get {
                return ResourceManager.GetString("ea1b55da-990d-414f-9b64-d8103a6550bf", resourceCulture);
            }
        }
        
        internal static string ea23e76b_7c83_4d90_927f_48e445985f64 {
            get {
                return ResourceManager.GetString("ea23e76b-7c83-4d90-927f-48e445985f64", resourceCulture);
            }
        }
        
        internal static string ea255e9d_eaea_430c_b3ed_2aed85c9744d {
            get {
                return ResourceManager.GetString("ea255e9d-eaea-430c-b3ed-2aed85c9744d", resourceCulture);
            }
        }
    }
}
