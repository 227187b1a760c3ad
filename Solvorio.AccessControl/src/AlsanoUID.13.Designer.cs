namespace Solvorio.AccessControl {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class AlsanoUID {
        
        internal static string _2ebd027b_fd3a_4214_95e0_370331726b04 {
            get {
                return ResourceManager.GetString("2ebd027b-fd3a-4214-95e0-370331726b04", resourceCulture);
            }
        }
        
        internal static string _2ebe6f1c_1f08_4043_b90c_3225f92b86db {
            get {
                return ResourceManager.GetString("2ebe6f1c-1f08-4043-b90c-3225f92b86db", resourceCulture);
            }
        }
        
        internal static string _2ebee77a_15c2_470d_a800_74e0d5436777 {
            get {
                return ResourceManager.GetString("2ebee77a-15c2-470d-a800-74e0d5436777", resourceCulture);
            }
        }
        
        internal static string _2ec3c2c0_ce85_442a_826e_de6e7baef07b {
            get {
                return ResourceManager.GetString("2ec3c2c0-ce85-442a-826e-de6e7baef07b", resourceCulture);
            }
        }
        
        internal static string _2ec41743_99c3_4f47_8669_54f07b96584b {
            get {
                return ResourceManager.GetString("2ec41743-99c3-4f47-8669-54f07b96584b", resourceCulture);
            }
        }
        
        internal static string _2ec94518_fad9_4792_9f1a_863196771e43 {
            get {
                return ResourceManager.GetString("2ec94518-fad9-4792-9f1a-863196771e43", resourceCulture);
            }
        }
        
        internal static string _2ed0f58d_d99b_45de_b435_4e752f1c10eb {
            get {
                return ResourceManager.GetString("2ed0f58d-d99b-45de-b435-4e752f1c10eb", resourceCulture);
            }
        }
        
        internal static string _2ed1d135_2cb6_4dd3_8029_6be70ad66255 {
            get {
                return ResourceManager.GetString("2ed1d135-2cb6-4dd3-8029-6be70ad66255", resourceCulture);
            }
        }
        
        internal static string _2eda4d87_564e_4515_a946_cc0125030884 {
            get {
                return ResourceManager.GetString("2eda4d87-564e-4515-a946-cc0125030884", resourceCulture);
            }
        }
        
        internal static string _2eddb576_6360_4543_98e4_37b2df1f9762 {
            get {
                return ResourceManager.GetString("2eddb576-6360-4543-98e4-37b2df1f9762", resourceCulture);
            }
        }
        
        internal static string _2edee2d6_2447_4b54_823e_30e175052290 {
            get {
                return ResourceManager.GetString("2edee2d6-2447-4b54-823e-30e175052290", resourceCulture);
            }
        }
        
        internal static string _2ee2910b_0c91_4407_b542_7523227be6ff {
            get {
                return ResourceManager.GetString("2ee2910b-0c91-4407-b542-7523227be6ff", resourceCulture);
            }
        }
        
        internal static string _2ef9783d_46cf_4b3e_8884_228074cc56fb {
            get {
                return ResourceManager.GetString("2ef9783d-46cf-4b3e-8884-228074cc56fb", resourceCulture);
            }
        }
        
        internal static string _2efa18a7_9a63_414f_bad7_ff2be6a37329 {
            get {
                return ResourceManager.GetString("2efa18a7-9a63-414f-bad7-ff2be6a37329", resourceCulture);
            }
        }
        
        internal static string _2f012066_f2eb_4b73_9892_cca8f36ac4df {
            get {
                return ResourceManager.GetString("2f012066-f2eb-4b73-9892-cca8f36ac4df", resourceCulture);
            }
        }
        
        internal static string _2f04a098_500c_4233_8038_b3921decea4f {
            get {
                return ResourceManager.GetString("2f04a098-500c-4233-8038-b3921decea4f", resourceCulture);
            }
        }
        
        internal static string _2f21fd37_104a_49c5_8b21_946b11472a60 {
            get {
                return ResourceManager.GetString("2f21fd37-104a-49c5-8b21-946b11472a60", resourceCulture);
            }
        }
        
        internal static string _2f2592c1_b1ec_4534_b2f6_9badcbfdf2ff {
            get {
                return ResourceManager.GetString("2f2592c1-b1ec-4534-b2f6-9badcbfdf2ff", resourceCulture);
            }
        }
        
        internal static string _2f2e5018_6613_4d36_8ace_7e7b4a615f09 {
            get {
                return ResourceManager.GetString("2f2e5018-6613-4d36-8ace-7e7b4a615f09", resourceCulture);
            }
        }
        
        internal static string _2f378f9b_2ded_4650_a51a_619edbfe9cc5 {
            get {
                return ResourceManager.GetString("2f378f9b-2ded-4650-a51a-619edbfe9cc5", resourceCulture);
            }
        }
        
        internal static string _2f38d592_f333_49be_b290_477d44b29b87 {
            get {
                return ResourceManager.GetString("2f38d592-f333-49be-b290-477d44b29b87", resourceCulture);
            }
        }
        
        internal static string _2f3d1507_5d45_463d_810a_2d9400138154 {
            get {
                return ResourceManager.GetString("2f3d1507-5d45-463d-810a-2d9400138154", resourceCulture);
            }
        }
        
        internal static string _2f3d94b3_3ce5_4d5a_b1ea_f3bd29746f75 {
            get {
                return ResourceManager.GetString("2f3d94b3-3ce5-4d5a-b1ea-f3bd29746f75", resourceCulture);
            }
        }
        
        internal static string _2f3eec53_ec76_4abb_9b44_60e15c31c8f9 {
            get {
                return ResourceManager.GetString("2f3eec53-ec76-4abb-9b44-60e15c31c8f9", resourceCulture);
            }
        }
        
        internal static string _2f4d9bba_42c5_4b89_a7f2_f5a22f04dfb6 {
            get {
                return ResourceManager.GetString("2f4d9bba-42c5-4b89-a7f2-f5a22f04dfb6", resourceCulture);
            }
        }
        
        internal static string _2f4dbee7_1829_4263_8ae9_a6cde7c7c6c6 {
            get {
                return ResourceManager.GetString("2f4dbee7-1829-4263-8ae9-a6cde7c7c6c6", resourceCulture);
            }
        }
        
        internal static string _2f5bdfa3_4e06_4434_a8c8_769a7c7a33bd {
            get {
                return ResourceManager.GetString("2f5bdfa3-4e06-4434-a8c8-769a7c7a33bd", resourceCulture);
            }
        }
        
        internal static string _2f61e1bc_cb31_41c1_aa90_744d8b74a2fa {
            get {
                return ResourceManager.GetString("2f61e1bc-cb31-41c1-aa90-744d8b74a2fa", resourceCulture);
            }
        }
        
        internal static string _2f64ca16_fab2_48b9_b08a_df7f68a38c5a {
            get {
                return ResourceManager.GetString("2f64ca16-fab2-48b9-b08a-df7f68a38c5a", resourceCulture);
            }
        }
        
        internal static string _2f6e3881_f75b_49df_8124_7bb3e61275b4 {
            get {
                return ResourceManager.GetString("2f6e3881-f75b-49df-8124-7bb3e61275b4", resourceCulture);
            }
        }
        
        internal static string _2f6fd735_baba_49e1_8c45_bbbf87f27485 {
            get {
                return ResourceManager.GetString("2f6fd735-baba-49e1-8c45-bbbf87f27485", resourceCulture);
            }
        }
        
        internal static string _2f75be2b_e4c5_4424_bc52_79b553c9767e {
            get {
                return ResourceManager.GetString("2f75be2b-e4c5-4424-bc52-79b553c9767e", resourceCulture);
            }
        }
        
        internal static string _2f7e6a11_d7bd_492e_ab03_d280caa82755 {
            get {
                return ResourceManager.GetString("2f7e6a11-d7bd-492e-ab03-d280caa82755", resourceCulture);
            }
        }
        
        internal static string _2f8f1d31_a766_442b_9524_b27720cef51b {
            get {
                return ResourceManager.GetString("2f8f1d31-a766-442b-9524-b27720cef51b", resourceCulture);
            }
        }
        
        internal static string _2f981edb_95aa_4244_9525_7f3926aa48b4 {
            get {
                return ResourceManager.GetString("2f981edb-95aa-4244-9525-7f3926aa48b4", resourceCulture);
            }
        }
        
        internal static string _2fa0a8bf_047a_4949_bd76_25f24955dae5 {
            get {
                return ResourceManager.GetString("2fa0a8bf-047a-4949-bd76-25f24955dae5", resourceCulture);
            }
        }
        
        internal static string _2fa0c911_9c2d_45f5_a04c_1b5dbb51ea36 {
            get {
                return ResourceManager.GetString("2fa0c911-9c2d-45f5-a04c-1b5dbb51ea36", resourceCulture);
            }
        }
        
        internal static string _2fb2fbc3_e9a6_4228_bcf9_65cf21204dc7 {
            get {
                return ResourceManager.GetString("2fb2fbc3-e9a6-4228-bcf9-65cf21204dc7", resourceCulture);
            }
        }
        
        internal static string _2fba79c5_6f36_4be6_8a20_497364bf6f2b {
            get {
                return ResourceManager.GetString("2fba79c5-6f36-4be6-8a20-497364bf6f2b", resourceCulture);
            }
        }
        
        internal static string _2fc5106c_a787_4e90_a683_48c0cb97ed3b {
            get {
                return ResourceManager.GetString("2fc5106c-a787-4e90-a683-48c0cb97ed3b", resourceCulture);
            }
        }
        
        internal static string _2fc92690_c39d_4443_8ddc_38cf14d17b60 {
            get {
                return ResourceManager.GetString("2fc92690-c39d-4443-8ddc-38cf14d17b60", resourceCulture);
            }
        }
        
        internal static string _2fd2727b_51e4_423e_a3c1_45d089f537ca {
            get {
                return ResourceManager.GetString("2fd2727b-51e4-423e-a3c1-45d089f537ca", resourceCulture);
            }
        }
        
        internal static string _2fd613ce_ff44_47ce_9373_b6f7405aeaf9 {
            get {
                return ResourceManager.GetString("2fd613ce-ff44-47ce-9373-b6f7405aeaf9", resourceCulture);
            }
        }
        
        internal static string _2fd7ff98_2976_4117_8018_8edb09f7719a {
            get {
                return ResourceManager.GetString("2fd7ff98-2976-4117-8018-8edb09f7719a", resourceCulture);
            }
        }
        
        internal static string _2fd88858_abd2_400f_8770_c0bc47a382cf {
            get {
                return ResourceManager.GetString("2fd88858-abd2-400f-8770-c0bc47a382cf", resourceCulture);
            }
        }
        
        internal static string _2fe2a78c_a634_4c74_9077_09e04d46e45c {
            get {
                return ResourceManager.GetString("2fe2a78c-a634-4c74-9077-09e04d46e45c", resourceCulture);
            }
        }
        
        internal static string _2fee0c1e_ca68_4898_b01c_ea5b5e7c28b6 {
            get {
                return ResourceManager.GetString("2fee0c1e-ca68-4898-b01c-ea5b5e7c28b6", resourceCulture);
            }
        }
        
        internal static string _2ff2c6c2_2971_4613_a6d8_457283b08eab {
            get {
                return ResourceManager.GetString("2ff2c6c2-2971-4613-a6d8-457283b08eab", resourceCulture);
            }
        }
        
        internal static string _2ff6a9d8_0b99_40b8_b92d_98c7752629be {
            get {
                return ResourceManager.GetString("2ff6a9d8-0b99-40b8-b92d-98c7752629be", resourceCulture);
            }
        }
        
        internal static string _2ffbeee3_6d82_4feb_ab97_1180f36108e1 {
            get {
                return ResourceManager.GetString("2ffbeee3-6d82-4feb-ab97-1180f36108e1", resourceCulture);
            }
        }
        
        internal static string _30053e4c_5552_4f06_a8ec_6831bf4c7313 {
            get {
                return ResourceManager.GetString("30053e4c-5552-4f06-a8ec-6831bf4c7313", resourceCulture);
            }
        }
        
        internal static string _30060ff4_3c90_4f93_95e4_bcd4e148d882 {
            get {
                return ResourceManager.GetString("30060ff4-3c90-4f93-95e4-bcd4e148d882", resourceCulture);
            }
        }
        
        internal static string _30095435_40e6_40a3_b6df_3167a4311952 {
            get {
                return ResourceManager.GetString("30095435-40e6-40a3-b6df-3167a4311952", resourceCulture);
            }
        }
        
        internal static string _300beca6_ee2c_42d0_b418_772d6e5599a5 {
            get {
                return ResourceManager.GetString("300beca6-ee2c-42d0-b418-772d6e5599a5", resourceCulture);
            }
        }
        
        internal static string _300cb63b_5165_4ac1_a605_3617112768fd {
            get {
                return ResourceManager.GetString("300cb63b-5165-4ac1-a605-3617112768fd", resourceCulture);
            }
        }
        
        internal static string _30178379_16cd_473a_b078_bade703a978e {
            get {
                return ResourceManager.GetString("30178379-16cd-473a-b078-bade703a978e", resourceCulture);
            }
        }
        
        internal static string _301e5a3e_bfa1_4803_9179_da403b8f1e67 {
            get {
                return ResourceManager.GetString("301e5a3e-bfa1-4803-9179-da403b8f1e67", resourceCulture);
            }
        }
        
        internal static string _302a3d5b_3881_4666_b1fe_cd9309ea48e1 {
            get {
                return ResourceManager.GetString("302a3d5b-3881-4666-b1fe-cd9309ea48e1", resourceCulture);
            }
        }
        
        internal static string _302e52fc_a5da_4f12_93a1_63a6c6f2f009 {
            get {
                return ResourceManager.GetString("302e52fc-a5da-4f12-93a1-63a6c6f2f009", resourceCulture);
            }
        }
        
        internal static string _302e9564_84e8_4069_b1b5_dc7c1486d885 {
            get {
                return ResourceManager.GetString("302e9564-84e8-4069-b1b5-dc7c1486d885", resourceCulture);
            }
        }
        
        internal static string _303293aa_3a1d_4e03_acdc_53a030e8c5e1 {
            get {
                return ResourceManager.GetString("303293aa-3a1d-4e03-acdc-53a030e8c5e1", resourceCulture);
            }
        }
        
        internal static string _303ebac2_b997_427f_9ec5_384017c5e56a {
            get {
                return ResourceManager.GetString("303ebac2-b997-427f-9ec5-384017c5e56a", resourceCulture);
            }
        }
        
        internal static string _3045e637_d01f_40e2_9f37_58b459714284 {
            get {
                return ResourceManager.GetString("3045e637-d01f-40e2-9f37-58b459714284", resourceCulture);
            }
        }
        
        internal static string _3049ff15_2472_4ca7_9004_8c4a489d2690 {
            get {
                return ResourceManager.GetString("3049ff15-2472-4ca7-9004-8c4a489d2690", resourceCulture);
            }
        }
        
        internal static string _305400b6_087b_4335_8ce0_ea7751219b6b {
            get {
                return ResourceManager.GetString("305400b6-087b-4335-8ce0-ea7751219b6b", resourceCulture);
            }
        }
        
        internal static string _305bbf36_ac5f_4d7e_9ad9_4ad7c3953193 {
            get {
                return ResourceManager.GetString("305bbf36-ac5f-4d7e-9ad9-4ad7c3953193", resourceCulture);
            }
        }
        
        internal static string _3064f5a0_62d7_4c44_a0e5_e58a620733d3 {
            get {
                return ResourceManager.GetString("3064f5a0-62d7-4c44-a0e5-e58a620733d3", resourceCulture);
            }
        }
        
        internal static string _306ce939_2000_4193_b5b5_1e24571f6565 {
            get {
                return ResourceManager.GetString("306ce939-2000-4193-b5b5-1e24571f6565", resourceCulture);
            }
        }
        
        internal static string _30711e4b_78a3_4145_a056_f6d2004f244a {
            get {
                return ResourceManager.GetString("30711e4b-78a3-4145-a056-f6d2004f244a", resourceCulture);
            }
        }
        
        internal static string _3074fffb_3014_4c2e_b932_522a10dd2eed {
            get {
                return ResourceManager.GetString("3074fffb-3014-4c2e-b932-522a10dd2eed", resourceCulture);
            }
        }
        
        internal static string _30769432_eae8_4d9c_b51f_d4664b052f6a {
            get {
                return ResourceManager.GetString("30769432-eae8-4d9c-b51f-d4664b052f6a", resourceCulture);
            }
        }
        
        internal static string _30827d4c_b08f_4c79_86b6_999b5cad824f {
            get {
                return ResourceManager.GetString("30827d4c-b08f-4c79-86b6-999b5cad824f", resourceCulture);
            }
        }
        
        internal static string _3082af61_80ff_4265_b2ba_50e057e620ef {
            get {
                return ResourceManager.GetString("3082af61-80ff-4265-b2ba-50e057e620ef", resourceCulture);
            }
        }
        
        internal static string _30924e74_f70c_4614_9c4f_14ffc0c9deee {
            get {
                return ResourceManager.GetString("30924e74-f70c-4614-9c4f-14ffc0c9deee", resourceCulture);
            }
        }
        
        internal static string _309503e9_3888_4550_bc92_17a900f4d984 {
            get {
                return ResourceManager.GetString("309503e9-3888-4550-bc92-17a900f4d984", resourceCulture);
            }
        }
        
        internal static string _30958c3f_9f3e_41dc_9759_8ba089fdba27 {
            get {
                return ResourceManager.GetString("30958c3f-9f3e-41dc-9759-8ba089fdba27", resourceCulture);
            }
        }
        
        internal static string _30a28309_3532_4e5e_964f_4ae1ec144856 {
            get {
                return ResourceManager.GetString("30a28309-3532-4e5e-964f-4ae1ec144856", resourceCulture);
            }
        }
        
        internal static string _30a55351_431b_47fa_93ce_9d339505432f {
            get {
                return ResourceManager.GetString("30a55351-431b-47fa-93ce-9d339505432f", resourceCulture);
            }
        }
        
        internal static string _30b2be8b_0300_4217_8e54_c88b995bfa78 {
            get {
                return ResourceManager.GetString("30b2be8b-0300-4217-8e54-c88b995bfa78", resourceCulture);
            }
        }
        
        internal static string _30bb103e_dcfd_4d86_9ac0_2efc13635966 {
            get {
                return ResourceManager.GetString("30bb103e-dcfd-4d86-9ac0-2efc13635966", resourceCulture);
            }
        }
        
        internal static string _30bc5793_3336_4135_af21_902c8f2bb5bd {
            get {
                return ResourceManager.GetString("30bc5793-3336-4135-af21-902c8f2bb5bd", resourceCulture);
            }
        }
        
        internal static string _30bd4387_23d1_40ea_b792_8b389f5302ba {
            get {
                return ResourceManager.GetString("30bd4387-23d1-40ea-b792-8b389f5302ba", resourceCulture);
            }
        }
        
        internal static string _30c1ff81_46d0_497a_860c_2836c000d019 {
            get {
                return ResourceManager.GetString("30c1ff81-46d0-497a-860c-2836c000d019", resourceCulture);
            }
        }
        
        internal static string _30c5459e_8510_4f87_ae9c_048fd003223d {
            get {
                return ResourceManager.GetString("30c5459e-8510-4f87-ae9c-048fd003223d", resourceCulture);
            }
        }
        
        internal static string _30c77cc9_8000_4abe_8b1e_ea8f9924aace {
            get {
                return ResourceManager.GetString("30c77cc9-8000-4abe-8b1e-ea8f9924aace", resourceCulture);
            }
        }
        
        internal static string _30d9e77b_86af_4737_bc43_0ad734d5e4ee {
            get {
                return ResourceManager.GetString("30d9e77b-86af-4737-bc43-0ad734d5e4ee", resourceCulture);
            }
        }
        
        internal static string _30e096eb_27fb_4aed_83ce_ee86371d79d5 {
            get {
                return ResourceManager.GetString("30e096eb-27fb-4aed-83ce-ee86371d79d5", resourceCulture);
            }
        }
        
        internal static string _30e4c591_8510_4c14_989b_0d958be858c2 {
            get {
                return ResourceManager.GetString("30e4c591-8510-4c14-989b-0d958be858c2", resourceCulture);
            }
        }
        
        internal static string _30ebc4d4_a14a_457e_888b_2975c4c8e9a9 {
            get {
                return ResourceManager.GetString("30ebc4d4-a14a-457e-888b-2975c4c8e9a9", resourceCulture);
            }
        }
        
        internal static string _31017982_97f7_4703_af52_34025dc73e1b {
            get {
                return ResourceManager.GetString("31017982-97f7-4703-af52-34025dc73e1b", resourceCulture);
            }
        }
        
        internal static string _310c1a31_4ff3_421f_b8ef_bc88d0409ae2 {
            get {
                return ResourceManager.GetString("310c1a31-4ff3-421f-b8ef-bc88d0409ae2", resourceCulture);
            }
        }
        
        internal static string _311cfb73_dcc4_446c_a830_746dfbb1dbc6 {
            get {
                return ResourceManager.GetString("311cfb73-dcc4-446c-a830-746dfbb1dbc6", resourceCulture);
            }
        }
        
        internal static string _3123324a_06fa_4072_8a25_66706cff19f6 {
            get {
                return ResourceManager.GetString("3123324a-06fa-4072-8a25-66706cff19f6", resourceCulture);
            }
        }
        
        internal static string _312fd079_67ab_4980_85d3_1e5a0c4c5f11 {
            get {
                return ResourceManager.GetString("312fd079-67ab-4980-85d3-1e5a0c4c5f11", resourceCulture);
            }
        }
        
        internal static string _31318984_3ba1_4621_95a8_0ed8bdb6e111 {
            get {
                return ResourceManager.GetString("31318984-3ba1-4621-95a8-0ed8bdb6e111", resourceCulture);
            }
        }
        
        internal static string _31321ccf_c447_4011_8402_d2b058a8a97a {
            get {
                return ResourceManager.GetString("31321ccf-c447-4011-8402-d2b058a8a97a", resourceCulture);
            }
        }
        
        internal static string _3134cd2e_833c_4ce3_8b09_c9c35f6212df {
            get {
                return ResourceManager.GetString("3134cd2e-833c-4ce3-8b09-c9c35f6212df", resourceCulture);
            }
        }
        
        internal static string _3138605a_6ac8_4bd0_8b7b_266fe752077f {
            get {
                return ResourceManager.GetString("3138605a-6ac8-4bd0-8b7b-266fe752077f", resourceCulture);
            }
        }
        
        internal static string _313e6157_2b57_43bf_a59c_c86ea140f017 {
            get {
                return ResourceManager.GetString("313e6157-2b57-43bf-a59c-c86ea140f017", resourceCulture);
            }
        }
        
        internal static string _315b274e_eba0_4652_bb38_5bf66156e641 {
            get {
                return ResourceManager.GetString("315b274e-eba0-4652-bb38-5bf66156e641", resourceCulture);
            }
        }
        
        internal static string _315b5365_52c4_4223_b207_d8d8491bb1d9 {
            get {
                return ResourceManager.GetString("315b5365-52c4-4223-b207-d8d8491bb1d9", resourceCulture);
            }
        }
        
        internal static string _31626572_2869_431e_9eb9_a01302284a62 {
            get {
                return ResourceManager.GetString("31626572-2869-431e-9eb9-a01302284a62", resourceCulture);
            }
        }
        
        internal static string _317aec23_bf80_4f67_9ffd_72da5da27795 {
            get {
                return ResourceManager.GetString("317aec23-bf80-4f67-9ffd-72da5da27795", resourceCulture);
            }
        }
        
        internal static string _318d965e_9f93_4805_adca_e2b836666c16 {
            get {
                return ResourceManager.GetString("318d965e-9f93-4805-adca-e2b836666c16", resourceCulture);
            }
        }
        
        internal static string _31b51190_c0de_4c64_99c2_8ddc250724dd {
            get {
                return ResourceManager.GetString("31b51190-c0de-4c64-99c2-8ddc250724dd", resourceCulture);
            }
        }
        
        internal static string _31bdffcd_90bc_4306_b6eb_950700af5746 {
            get {
                return ResourceManager.GetString("31bdffcd-90bc-4306-b6eb-950700af5746", resourceCulture);
            }
        }
        
        internal static string _31beb531_2b81_4758_a750_f01715b1d884 {
            get {
                return ResourceManager.GetString("31beb531-2b81-4758-a750-f01715b1d884", resourceCulture);
            }
        }
        
        internal static string _31c073c0_ea2d_4f50_acb9_a1a04d5db697 {
            get {
                return ResourceManager.GetString("31c073c0-ea2d-4f50-acb9-a1a04d5db697", resourceCulture);
            }
        }
        
        internal static string _31c10b27_a49f_4cb4_8fc6_7c623140e2a2 {
            get {
                return ResourceManager.GetString("31c10b27-a49f-4cb4-8fc6-7c623140e2a2", resourceCulture);
            }
        }
        
        internal static string _31cda8f8_8a08_4494_863d_f5346bb67b36 {
            get {
                return ResourceManager.GetString("31cda8f8-8a08-4494-863d-f5346bb67b36", resourceCulture);
            }
        }
        
        internal static string _31d57e13_da51_465e_8055_0094fa383517 {
            get {
                return ResourceManager.GetString("31d57e13-da51-465e-8055-0094fa383517", resourceCulture);
            }
        }
        
        internal static string _31d62058_1934_42a7_9c37_f6e224c20769 {
            get {
                return ResourceManager.GetString("31d62058-1934-42a7-9c37-f6e224c20769", resourceCulture);
            }
        }
        
        internal static string _31dbf167_3843_4e2a_8385_5b6456f67c92 {
            get {
                return ResourceManager.GetString("31dbf167-3843-4e2a-8385-5b6456f67c92", resourceCulture);
            }
        }
        
        internal static string _31e0b6e7_d6e5_40f4_b7cb_278095e01d0a {
            get {
                return ResourceManager.GetString("31e0b6e7-d6e5-40f4-b7cb-278095e01d0a", resourceCulture);
            }
        }
        
        internal static string _31e8fead_7245_4884_9ec3_a9ab048fed60 {
            get {
                return ResourceManager.GetString("31e8fead-7245-4884-9ec3-a9ab048fed60", resourceCulture);
            }
        }
        
        internal static string _31e9b50b_e909_4ee1_9a86_36a3539fe1df {
            get {
                return ResourceManager.GetString("31e9b50b-e909-4ee1-9a86-36a3539fe1df", resourceCulture);
            }
        }
        
        internal static string _31eefba1_2c43_423d_81c8_a37fd9047895 {
            get {
                return ResourceManager.GetString("31eefba1-2c43-423d-81c8-a37fd9047895", resourceCulture);
            }
        }
        
        internal static string _31fc29e1_7605_4e39_99eb_98a03668ba55 {
            get {
                return ResourceManager.GetString("31fc29e1-7605-4e39-99eb-98a03668ba55", resourceCulture);
            }
        }
        
        internal static string _31fd0e3f_49d8_44a4_ab83_26fca8a19321 {
            get {
                return ResourceManager.GetString("31fd0e3f-49d8-44a4-ab83-26fca8a19321", resourceCulture);
            }
        }
        
        internal static string _31fd7be6_df72_4472_bd84_0956e33e9322 {
            get {
                return ResourceManager.GetString("31fd7be6-df72-4472-bd84-0956e33e9322", resourceCulture);
            }
        }
        
        internal static string _32007229_b942_465a_985d_d3f93fa51ff6 {
            get {
                return ResourceManager.GetString("32007229-b942-465a-985d-d3f93fa51ff6", resourceCulture);
            }
        }
        
        internal static string _320a70ff_2bd8_43f8_a29c_a3a570ab7c71 {
            get {
                return ResourceManager.GetString("320a70ff-2bd8-43f8-a29c-a3a570ab7c71", resourceCulture);
            }
        }
        
        internal static string _3225ee27_3ecf_42cd_b8c7_0fb81868d1dd {
            get {
                return ResourceManager.GetString("3225ee27-3ecf-42cd-b8c7-0fb81868d1dd", resourceCulture);
            }
        }
        
        internal static string _32347f47_d33e_4c77_82e7_839fb4ecd011 {
            get {
                return ResourceManager.GetString("32347f47-d33e-4c77-82e7-839fb4ecd011", resourceCulture);
            }
        }
        
        internal static string _323a3ff8_c11f_406d_85b9_0b667b68a7f5 {
            get {
                return ResourceManager.GetString("323a3ff8-c11f-406d-85b9-0b667b68a7f5", resourceCulture);
            }
        }
        
        internal static string _32523e9a_96d1_42db_a0ff_28f8fffda464 {
            get {
                return ResourceManager.GetString("32523e9a-96d1-42db-a0ff-28f8fffda464", resourceCulture);
            }
        }
        
        internal static string _325535d7_4db5_4a71_b0e9_4d60f3e6cbcb {
            get {
                return ResourceManager.GetString("325535d7-4db5-4a71-b0e9-4d60f3e6cbcb", resourceCulture);
            }
        }
        
        internal static string _3258e93c_ca24_41e2_b6ea_60ca70204519 {
            get {
                return ResourceManager.GetString("3258e93c-ca24-41e2-b6ea-60ca70204519", resourceCulture);
            }
        }
        
        internal static string _32598e73_3cfb_4855_8472_fa4b486fcf4c {
            get {
                return ResourceManager.GetString("32598e73-3cfb-4855-8472-fa4b486fcf4c", resourceCulture);
            }
        }
        
        internal static string _32669f35_dd86_442d_a6b4_91e5d541439c {
            get {
                return ResourceManager.GetString("32669f35-dd86-442d-a6b4-91e5d541439c", resourceCulture);
            }
        }
        
        internal static string _326809d8_398f_45c0_ba26_8996685bd95c {
            get {
                return ResourceManager.GetString("326809d8-398f-45c0-ba26-8996685bd95c", resourceCulture);
            }
        }
        
        internal static string _3269f071_0823_431e_bc26_f79a1ee6c013 {
            get {
                return ResourceManager.GetString("3269f071-0823-431e-bc26-f79a1ee6c013", resourceCulture);
            }
        }
        
        internal static string _326aa046_37fa_4c07_bb42_ab5d166fb0da {
            get {
                return ResourceManager.GetString("326aa046-37fa-4c07-bb42-ab5d166fb0da", resourceCulture);
            }
        }
        
        internal static string _3279e9f7_856a_4074_b927_4b2fc7de3a43 {
            get {
                return ResourceManager.GetString("3279e9f7-856a-4074-b927-4b2fc7de3a43", resourceCulture);
            }
        }
        
        internal static string _3283cefe_f829_405e_af38_1eb6440ded11 {
            get {
                return ResourceManager.GetString("3283cefe-f829-405e-af38-1eb6440ded11", resourceCulture);
            }
        }
        
        internal static string _328c97e7_26d4_4669_a75c_9eef6aa9ff0f {
            get {
                return ResourceManager.GetString("328c97e7-26d4-4669-a75c-9eef6aa9ff0f", resourceCulture);
            }
        }
        
        internal static string _32a054ed_6576_47d7_8e3b_e20b31cff1d7 {
            get {
                return ResourceManager.GetString("32a054ed-6576-47d7-8e3b-e20b31cff1d7", resourceCulture);
            }
        }
        
        internal static string _32a61868_6e40_48fa_8ca5_97f2d233351b {
            get {
                return ResourceManager.GetString("32a61868-6e40-48fa-8ca5-97f2d233351b", resourceCulture);
            }
        }
        
        internal static string _32aaa039_9950_4d39_a55e_2933cfdb579b {
            get {
                return ResourceManager.GetString("32aaa039-9950-4d39-a55e-2933cfdb579b", resourceCulture);
            }
        }
        
        internal static string _32ad30ea_a272_4cd0_8d50_c1d27a87b006 {
            get {
                return ResourceManager.GetString("32ad30ea-a272-4cd0-8d50-c1d27a87b006", resourceCulture);
            }
        }
        
        internal static string _32afcf9e_8c12_44df_aac3_a667928964db {
            get {
                return ResourceManager.GetString("32afcf9e-8c12-44df-aac3-a667928964db", resourceCulture);
            }
        }
        
        internal static string _32b729b3_7bc4_47b3_96b6_87c5fa4e1835 {
            get {
                return ResourceManager.GetString("32b729b3-7bc4-47b3-96b6-87c5fa4e1835", resourceCulture);
            }
        }
        
        internal static string _32bf1abc_610a_473b_ae13_95fb5cbfae18 {
            get {
                return ResourceManager.GetString("32bf1abc-610a-473b-ae13-95fb5cbfae18", resourceCulture);
            }
        }
    }
}
