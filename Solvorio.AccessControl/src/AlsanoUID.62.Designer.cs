namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string f0e5777f_197c_4dd7_b75e_bfaaa7ff191c {
            get {
                return ResourceManager.GetString("f0e5777f-197c-4dd7-b75e-bfaaa7ff191c", resourceCulture);
            }
        }
        
        internal static string f0ee6439_5260_434b_afdc_f555b4cdacb3 {
            get {
                return ResourceManager.GetString("f0ee6439-5260-434b-afdc-f555b4cdacb3", resourceCulture);
            }
        }
        
        internal static string f0f1e4dd_fd8f_4506_a414_0f29fc1cedd7 {
            get {
                return ResourceManager.GetString("f0f1e4dd-fd8f-4506-a414-0f29fc1cedd7", resourceCulture);
            }
        }
        
        internal static string f1004ea8_c197_46d3_a692_2a2fee1a9d58 {
            get {
                return ResourceManager.GetString("f1004ea8-c197-46d3-a692-2a2fee1a9d58", resourceCulture);
            }
        }
        
        internal static string f104182f_cdc2_4ecd_87f1_a72d18d56018 {
            get {
                return ResourceManager.GetString("f104182f-cdc2-4ecd-87f1-a72d18d56018", resourceCulture);
            }
        }
        
        internal static string f10c6867_eb53_40a1_8a3d_35bb8a56c1bb {
            get {
                return ResourceManager.GetString("f10c6867-eb53-40a1-8a3d-35bb8a56c1bb", resourceCulture);
            }
        }
        
        internal static string f10ded0c_8a76_4bb9_8a51_3773fec573af {
            get {
                return ResourceManager.GetString("f10ded0c-8a76-4bb9-8a51-3773fec573af", resourceCulture);
            }
        }
        
        internal static string f1157d2f_f6e3_4159_8ff0_9485e8689938 {
            get {
                return ResourceManager.GetString("f1157d2f-f6e3-4159-8ff0-9485e8689938", resourceCulture);
            }
        }
        
        internal static string f116173c_1918_46a3_9ee7_5aa479fb88f0 {
            get {
                return ResourceManager.GetString("f116173c-1918-46a3-9ee7-5aa479fb88f0", resourceCulture);
            }
        }
        
        internal static string f11624e5_d386_40f1_bd74_98611c759bda {
            get {
                return ResourceManager.GetString("f11624e5-d386-40f1-bd74-98611c759bda", resourceCulture);
            }
        }
        
        internal static string f11e50d3_5721_4d97_8539_bd6c3d958a04 {
            get {
                return ResourceManager.GetString("f11e50d3-5721-4d97-8539-bd6c3d958a04", resourceCulture);
            }
        }
        
        internal static string f12325f7_2d00_40a1_967c_790179b365c5 {
            get {
                return ResourceManager.GetString("f12325f7-2d00-40a1-967c-790179b365c5", resourceCulture);
            }
        }
        
        internal static string f1234ed6_e758_43e0_a1e5_8492a22c99b8 {
            get {
                return ResourceManager.GetString("f1234ed6-e758-43e0-a1e5-8492a22c99b8", resourceCulture);
            }
        }
        
        internal static string f128fcfe_9a67_4263_b07e_445596e83848 {
            get {
                return ResourceManager.GetString("f128fcfe-9a67-4263-b07e-445596e83848", resourceCulture);
            }
        }
        
        internal static string f13da985_36c5_49b9_a316_32fb3b30f6d6 {
            get {
                return ResourceManager.GetString("f13da985-36c5-49b9-a316-32fb3b30f6d6", resourceCulture);
            }
        }
        
        internal static string f13dbad2_bc68_452c_bfdd_df6d2c056d0f {
            get {
                return ResourceManager.GetString("f13dbad2-bc68-452c-bfdd-df6d2c056d0f", resourceCulture);
            }
        }
        
        internal static string f13dc09b_abcd_4401_8b95_02ef7bdc2899 {
            get {
                return ResourceManager.GetString("f13dc09b-abcd-4401-8b95-02ef7bdc2899", resourceCulture);
            }
        }
        
        internal static string f13e8b64_7cd7_47ec_b8dd_a8986bf1a4cd {
            get {
                return ResourceManager.GetString("f13e8b64-7cd7-47ec-b8dd-a8986bf1a4cd", resourceCulture);
            }
        }
        
        internal static string f144bb1e_6dfa_450a_8491_b04496b08033 {
            get {
                return ResourceManager.GetString("f144bb1e-6dfa-450a-8491-b04496b08033", resourceCulture);
            }
        }
        
        internal static string f14755c1_e11f_41bd_a433_dfa37f67db81 {
            get {
                return ResourceManager.GetString("f14755c1-e11f-41bd-a433-dfa37f67db81", resourceCulture);
            }
        }
        
        internal static string f14f8f24_b163_404a_948d_5c32684bdd36 {
            get {
                return ResourceManager.GetString("f14f8f24-b163-404a-948d-5c32684bdd36", resourceCulture);
            }
        }
        
        internal static string f15932bb_b71b_4213_b126_50a27a70996f {
            get {
                return ResourceManager.GetString("f15932bb-b71b-4213-b126-50a27a70996f", resourceCulture);
            }
        }
        
        internal static string f15bafd5_e341_4e0d_bf36_e451fb8e4075 {
            get {
                return ResourceManager.GetString("f15bafd5-e341-4e0d-bf36-e451fb8e4075", resourceCulture);
            }
        }
        
        internal static string f16002f7_d92e_4989_8e27_c0d3580897b4 {
            get {
                return ResourceManager.GetString("f16002f7-d92e-4989-8e27-c0d3580897b4", resourceCulture);
            }
        }
        
        internal static string f179dbab_af3b_421e_a63c_6212bdd79613 {
            get {
                return ResourceManager.GetString("f179dbab-af3b-421e-a63c-6212bdd79613", resourceCulture);
            }
        }
        
        internal static string f1852e72_cd76_4245_97f9_5a87b7c57be7 {
            get {
                return ResourceManager.GetString("f1852e72-cd76-4245-97f9-5a87b7c57be7", resourceCulture);
            }
        }
        
        internal static string f18e4c9e_8201_47f2_9dce_df20108fdd69 {
            get {
                return ResourceManager.GetString("f18e4c9e-8201-47f2-9dce-df20108fdd69", resourceCulture);
            }
        }
        
        internal static string f1908cae_315e_4739_ac9a_6d9d55192712 {
            get {
                return ResourceManager.GetString("f1908cae-315e-4739-ac9a-6d9d55192712", resourceCulture);
            }
        }
        
        internal static string f1983fd7_66fc_4d9d_8bba_b850cfffcaa9 {
            get {
                return ResourceManager.GetString("f1983fd7-66fc-4d9d-8bba-b850cfffcaa9", resourceCulture);
            }
        }
        
        internal static string f1999cb4_5184_4516_9fc4_6fb602dc65fa {
            get {
                return ResourceManager.GetString("f1999cb4-5184-4516-9fc4-6fb602dc65fa", resourceCulture);
            }
        }
        
        internal static string f1a97779_b91a_418b_b075_ed2199df332a {
            get {
                return ResourceManager.GetString("f1a97779-b91a-418b-b075-ed2199df332a", resourceCulture);
            }
        }
        
        internal static string f1b343d0_837a_4b6d_9db4_da7325ca86f4 {
            get {
                return ResourceManager.GetString("f1b343d0-837a-4b6d-9db4-da7325ca86f4", resourceCulture);
            }
        }
        
        internal static string f1b52658_9476_4846_a012_ffca665e4dcf {
            get {
                return ResourceManager.GetString("f1b52658-9476-4846-a012-ffca665e4dcf", resourceCulture);
            }
        }
        
        internal static string f1c24448_6caa_4b99_9b93_40998c2472b9 {
            get {
                return ResourceManager.GetString("f1c24448-6caa-4b99-9b93-40998c2472b9", resourceCulture);
            }
        }
        
        internal static string f1d15483_77c7_4b14_9522_fb8dc670e163 {
            get {
                return ResourceManager.GetString("f1d15483-77c7-4b14-9522-fb8dc670e163", resourceCulture);
            }
        }
        
        internal static string f1daf7ee_0c3e_4858_98ff_35756bf3a3d6 {
            get {
                return ResourceManager.GetString("f1daf7ee-0c3e-4858-98ff-35756bf3a3d6", resourceCulture);
            }
        }
        
        internal static string f1dbffa8_a581_4959_b24d_47a581fbbf6a {
            get {
                return ResourceManager.GetString("f1dbffa8-a581-4959-b24d-47a581fbbf6a", resourceCulture);
            }
        }
        
        internal static string f1dc68f7_2619_430e_91f1_1cd351bc9a55 {
            get {
                return ResourceManager.GetString("f1dc68f7-2619-430e-91f1-1cd351bc9a55", resourceCulture);
            }
        }
        
        internal static string f1e0cac8_4740_4d85_a0af_bb05f677db4c {
            get {
                return ResourceManager.GetString("f1e0cac8-4740-4d85-a0af-bb05f677db4c", resourceCulture);
            }
        }
        
        internal static string f1e4b7c2_d484_4ed1_81d5_031a65f2400b {
            get {
                return ResourceManager.GetString("f1e4b7c2-d484-4ed1-81d5-031a65f2400b", resourceCulture);
            }
        }
        
        internal static string f1e7e31b_f3c8_45f7_b82b_738522482fd3 {
            get {
                return ResourceManager.GetString("f1e7e31b-f3c8-45f7-b82b-738522482fd3", resourceCulture);
            }
        }
        
        internal static string f1e93ea9_40e5_45ab_afe4_f665c702eabf {
            get {
                return ResourceManager.GetString("f1e93ea9-40e5-45ab-afe4-f665c702eabf", resourceCulture);
            }
        }
        
        internal static string f1ea8d0f_e149_4b23_8b16_78d65e034e73 {
            get {
                return ResourceManager.GetString("f1ea8d0f-e149-4b23-8b16-78d65e034e73", resourceCulture);
            }
        }
        
        internal static string f1f06c87_9079_451c_acab_613a6cf10a85 {
            get {
                return ResourceManager.GetString("f1f06c87-9079-451c-acab-613a6cf10a85", resourceCulture);
            }
        }
        
        internal static string f1f46186_1a8d_4dde_bc11_40f9a13e12db {
            get {
                return ResourceManager.GetString("f1f46186-1a8d-4dde-bc11-40f9a13e12db", resourceCulture);
            }
        }
        
        internal static string f1f6613d_bea5_4df4_93b8_2a1fa925c874 {
            get {
                return ResourceManager.GetString("f1f6613d-bea5-4df4-93b8-2a1fa925c874", resourceCulture);
            }
        }
        
        internal static string f1f9d6dd_97e4_417a_91ef_17b756a3f88f {
            get {
                return ResourceManager.GetString("f1f9d6dd-97e4-417a-91ef-17b756a3f88f", resourceCulture);
            }
        }
        
        internal static string f1fab435_48fc_4612_b9c4_2a310e75307f {
            get {
                return ResourceManager.GetString("f1fab435-48fc-4612-b9c4-2a310e75307f", resourceCulture);
            }
        }
        
        internal static string f1fed0ae_651c_459e_9b1d_61f26fe1089c {
            get {
                return ResourceManager.GetString("f1fed0ae-651c-459e-9b1d-61f26fe1089c", resourceCulture);
            }
        }
        
        internal static string f200b801_8d2c_44fc_a57b_274287d7ca39 {
            get {
                return ResourceManager.GetString("f200b801-8d2c-44fc-a57b-274287d7ca39", resourceCulture);
            }
        }
        
        internal static string f2021129_f514_4fe0_83f5_65573df9b3a5 {
            get {
                return ResourceManager.GetString("f2021129-f514-4fe0-83f5-65573df9b3a5", resourceCulture);
            }
        }
        
        internal static string f2080db9_7af5_4b93_8860_291fd47c7568 {
            get {
                return ResourceManager.GetString("f2080db9-7af5-4b93-8860-291fd47c7568", resourceCulture);
            }
        }
        
        internal static string f209ac8c_f061_4c8c_8eff_a46265fa68ab {
            get {
                return ResourceManager.GetString("f209ac8c-f061-4c8c-8eff-a46265fa68ab", resourceCulture);
            }
        }
        
        internal static string f20a41a5_0003_4351_868a_cbfb1f336637 {
            get {
                return ResourceManager.GetString("f20a41a5-0003-4351-868a-cbfb1f336637", resourceCulture);
            }
        }
        
        internal static string f21616aa_abad_472c_8674_a00412b5095d {
            get {
                return ResourceManager.GetString("f21616aa-abad-472c-8674-a00412b5095d", resourceCulture);
            }
        }
        
        internal static string f21a96ee_1ef6_42ff_bdcd_8a6a5ca6c653 {
            get {
                return ResourceManager.GetString("f21a96ee-1ef6-42ff-bdcd-8a6a5ca6c653", resourceCulture);
            }
        }
        
        internal static string f22097aa_0bab_4b34_bb5b_2ecacb2c0756 {
            get {
                return ResourceManager.GetString("f22097aa-0bab-4b34-bb5b-2ecacb2c0756", resourceCulture);
            }
        }
        
        internal static string f225ee89_fb06_43b1_b219_bc368b176889 {
            get {
                return ResourceManager.GetString("f225ee89-fb06-43b1-b219-bc368b176889", resourceCulture);
            }
        }
        
        internal static string f22cc845_ebe7_4758_9cc9_2e34d41be659 {
            get {
                return ResourceManager.GetString("f22cc845-ebe7-4758-9cc9-2e34d41be659", resourceCulture);
            }
        }
        
        internal static string f2329829_0f26_4651_881a_ceebaa12aec3 {
            get {
                return ResourceManager.GetString("f2329829-0f26-4651-881a-ceebaa12aec3", resourceCulture);
            }
        }
        
        internal static string f2354674_f186_451f_8345_ef6ba2d10cae {
            get {
                return ResourceManager.GetString("f2354674-f186-451f-8345-ef6ba2d10cae", resourceCulture);
            }
        }
        
        internal static string f2398ede_1a79_46ea_87ff_481a3222232b {
            get {
                return ResourceManager.GetString("f2398ede-1a79-46ea-87ff-481a3222232b", resourceCulture);
            }
        }
        
        internal static string f23a834b_610b_4b7f_96d9_87c96336fff9 {
            get {
                return ResourceManager.GetString("f23a834b-610b-4b7f-96d9-87c96336fff9", resourceCulture);
            }
        }
        
        internal static string f23fc140_9ca9_402a_8cf4_238530f159a8 {
            get {
                return ResourceManager.GetString("f23fc140-9ca9-402a-8cf4-238530f159a8", resourceCulture);
            }
        }
        
        internal static string f242c35e_6d3a_4646_8f37_5bc32976c528 {
            get {
                return ResourceManager.GetString("f242c35e-6d3a-4646-8f37-5bc32976c528", resourceCulture);
            }
        }
        
        internal static string f245bb1c_88e7_4249_9157_86d75c11b304 {
            get {
                return ResourceManager.GetString("f245bb1c-88e7-4249-9157-86d75c11b304", resourceCulture);
            }
        }
        
        internal static string f248b7e9_bc53_4d21_9d19_3300a048a427 {
            get {
                return ResourceManager.GetString("f248b7e9-bc53-4d21-9d19-3300a048a427", resourceCulture);
            }
        }
        
        internal static string f2529ec5_c2ed_41cc_ae31_59d0a8eeb8e8 {
            get {
                return ResourceManager.GetString("f2529ec5-c2ed-41cc-ae31-59d0a8eeb8e8", resourceCulture);
            }
        }
        
        internal static string f2545208_9641_4cf0_92b9_5d88b12af2c3 {
            get {
                return ResourceManager.GetString("f2545208-9641-4cf0-92b9-5d88b12af2c3", resourceCulture);
            }
        }
        
        internal static string f25a520a_9a2d_40d1_99dd_1c0a6b968065 {
            get {
                return ResourceManager.GetString("f25a520a-9a2d-40d1-99dd-1c0a6b968065", resourceCulture);
            }
        }
        
        internal static string f278b09b_2297_4a80_95a4_0932e422ca4a {
            get {
                return ResourceManager.GetString("f278b09b-2297-4a80-95a4-0932e422ca4a", resourceCulture);
            }
        }
        
        internal static string f2871191_23fd_4881_849f_c2ebc526f47e {
            get {
                return ResourceManager.GetString("f2871191-23fd-4881-849f-c2ebc526f47e", resourceCulture);
            }
        }
        
        internal static string f28b6618_2869_45ea_ad28_8e00fe2c4fb2 {
            get {
                return ResourceManager.GetString("f28b6618-2869-45ea-ad28-8e00fe2c4fb2", resourceCulture);
            }
        }
        
        internal static string f292e7dd_d4db_4d32_ab96_c1e753e8ab26 {
            get {
                return ResourceManager.GetString("f292e7dd-d4db-4d32-ab96-c1e753e8ab26", resourceCulture);
            }
        }
        
        internal static string f2947346_af7a_4213_b482_919a5939fdad {
            get {
                return ResourceManager.GetString("f2947346-af7a-4213-b482-919a5939fdad", resourceCulture);
            }
        }
        
        internal static string f297b405_306a_4fbc_85e3_c1e9f953b83b {
            get {
                return ResourceManager.GetString("f297b405-306a-4fbc-85e3-c1e9f953b83b", resourceCulture);
            }
        }
        
        internal static string f2a0e0fa_5142_49da_b3d0_3ed0ec44b6a4 {
            get {
                return ResourceManager.GetString("f2a0e0fa-5142-49da-b3d0-3ed0ec44b6a4", resourceCulture);
            }
        }
        
        internal static string f2a205b7_b286_4f5f_b99e_9c7a12a00c13 {
            get {
                return ResourceManager.GetString("f2a205b7-b286-4f5f-b99e-9c7a12a00c13", resourceCulture);
            }
        }
        
        internal static string f2a26e30_e619_45de_abdf_d821abdde118 {
            get {
                return ResourceManager.GetString("f2a26e30-e619-45de-abdf-d821abdde118", resourceCulture);
            }
        }
        
        internal static string f2a83084_b133_4bc9_bccd_52253e971fd7 {
            get {
                return ResourceManager.GetString("f2a83084-b133-4bc9-bccd-52253e971fd7", resourceCulture);
            }
        }
        
        internal static string f2a8f881_cba0_4a11_ae96_e45daca577dc {
            get {
                return ResourceManager.GetString("f2a8f881-cba0-4a11-ae96-e45daca577dc", resourceCulture);
            }
        }
        
        internal static string f2b296db_d5d5_4eb1_905f_44d5295362be {
            get {
                return ResourceManager.GetString("f2b296db-d5d5-4eb1-905f-44d5295362be", resourceCulture);
            }
        }
        
        internal static string f2b3f7d0_c862_470e_be11_0f5a2914cf39 {
            get {
                return ResourceManager.GetString("f2b3f7d0-c862-470e-be11-0f5a2914cf39", resourceCulture);
            }
        }
        
        internal static string f2bc55b7_8bcd_4b66_9925_c5d77b612091 {
            get {
                return ResourceManager.GetString("f2bc55b7-8bcd-4b66-9925-c5d77b612091", resourceCulture);
            }
        }
        
        internal static string f2bca61b_2511_44aa_aaae_76f006340348 {
            get {
                return ResourceManager.GetString("f2bca61b-2511-44aa-aaae-76f006340348", resourceCulture);
            }
        }
        
        internal static string f2c1fb5f_75b5_4875_92ca_d085e813acf5 {
            get {
                return ResourceManager.GetString("f2c1fb5f-75b5-4875-92ca-d085e813acf5", resourceCulture);
            }
        }
        
        internal static string f2c38032_f58c_4ced_98e4_11b14cbe8a9b {
            get {
                return ResourceManager.GetString("f2c38032-f58c-4ced-98e4-11b14cbe8a9b", resourceCulture);
            }
        }
        
        internal static string f2c85d2e_2d41_4c23_bca5_6b33c08fe718 {
            get {
                return ResourceManager.GetString("f2c85d2e-2d41-4c23-bca5-6b33c08fe718", resourceCulture);
            }
        }
        
        internal static string f2d1b326_017c_4484_b18c_b01b163d188c {
            get {
                return ResourceManager.GetString("f2d1b326-017c-4484-b18c-b01b163d188c", resourceCulture);
            }
        }
        
        internal static string f2ec0290_aa24_4893_96b3_0f7301795c15 {
            get {
                return ResourceManager.GetString("f2ec0290-aa24-4893-96b3-0f7301795c15", resourceCulture);
            }
        }
        
        internal static string f2f251ed_d584_42fe_aac6_a7bb826077ce {
            get {
                return ResourceManager.GetString("f2f251ed-d584-42fe-aac6-a7bb826077ce", resourceCulture);
            }
        }
        
        internal static string f2f4213d_0b2d_476a_853a_680fcd0c8ccd {
            get {
                return ResourceManager.GetString("f2f4213d-0b2d-476a-853a-680fcd0c8ccd", resourceCulture);
            }
        }
        
        internal static string f2fe1d26_18e0_4556_adc1_0442d3308fe1 {
            get {
                return ResourceManager.GetString("f2fe1d26-18e0-4556-adc1-0442d3308fe1", resourceCulture);
            }
        }
        
        internal static string f2fe40cb_6ece_4062_940a_17ac88d70123 {
            get {
                return ResourceManager.GetString("f2fe40cb-6ece-4062-940a-17ac88d70123", resourceCulture);
            }
        }
        
        internal static string f2fff8ed_5459_4874_af5f_4041eb0ef172 {
            get {
                return ResourceManager.GetString("f2fff8ed-5459-4874-af5f-4041eb0ef172", resourceCulture);
            }
        }
        
        internal static string f304dcf6_07bb_42e9_8e65_313ea45d6877 {
            get {
                return ResourceManager.GetString("f304dcf6-07bb-42e9-8e65-313ea45d6877", resourceCulture);
            }
        }
        
        internal static string f309cb31_541a_4d37_be59_2da7baa461b5 {
            get {
                return ResourceManager.GetString("f309cb31-541a-4d37-be59-2da7baa461b5", resourceCulture);
            }
        }
        
        internal static string f30c727d_e2ab_46c9_8a64_8d5597ffee2e {
            get {
                return ResourceManager.GetString("f30c727d-e2ab-46c9-8a64-8d5597ffee2e", resourceCulture);
            }
        }
        
        internal static string f3120b2c_4777_4cac_9004_499650cd74b2 {
            get {
                return ResourceManager.GetString("f3120b2c-4777-4cac-9004-499650cd74b2", resourceCulture);
            }
        }
        
        internal static string f316cc90_a9a2_4c5f_9cf7_e1227290e2d6 {
            get {
                return ResourceManager.GetString("f316cc90-a9a2-4c5f-9cf7-e1227290e2d6", resourceCulture);
            }
        }
        
        internal static string f31970f1_7800_44a1_b14f_7a5313eeefdf {
            get {
                return ResourceManager.GetString("f31970f1-7800-44a1-b14f-7a5313eeefdf", resourceCulture);
            }
        }
        
        internal static string f3241907_d2cd_4008_9161_9623fb154c54 {
            get {
                return ResourceManager.GetString("f3241907-d2cd-4008-9161-9623fb154c54", resourceCulture);
            }
        }
        
        internal static string f3247770_d475_49ef_8e83_717c36678706 {
            get {
                return ResourceManager.GetString("f3247770-d475-49ef-8e83-717c36678706", resourceCulture);
            }
        }
        
        internal static string f324fa12_eae5_4474_a888_238e5c904e33 {
            get {
                return ResourceManager.GetString("f324fa12-eae5-4474-a888-238e5c904e33", resourceCulture);
            }
        }
        
        internal static string f32cd48b_5cb6_451e_afe9_2316301ec296 {
            get {
                return ResourceManager.GetString("f32cd48b-5cb6-451e-afe9-2316301ec296", resourceCulture);
            }
        }
        
        internal static string f32e7ec3_35f0_4780_97c4_73c2bf399343 {
            get {
                return ResourceManager.GetString("f32e7ec3-35f0-4780-97c4-73c2bf399343", resourceCulture);
            }
        }
        
        internal static string f3358b60_c568_4d78_b188_412e725da1d9 {
            get {
                return ResourceManager.GetString("f3358b60-c568-4d78-b188-412e725da1d9", resourceCulture);
            }
        }
        
        internal static string f3362b09_4cb6_4d06_ab1b_e8001ec9f16b {
            get {
                return ResourceManager.GetString("f3362b09-4cb6-4d06-ab1b-e8001ec9f16b", resourceCulture);
            }
        }
        
        internal static string f33644bc_5cb3_4f08_be49_4f3fb2615edb {
            get {
                return ResourceManager.GetString("f33644bc-5cb3-4f08-be49-4f3fb2615edb", resourceCulture);
            }
        }
        
        internal static string f33655d2_02a6_4d62_a459_449c12b39c90 {
            get {
                return ResourceManager.GetString("f33655d2-02a6-4d62-a459-449c12b39c90", resourceCulture);
            }
        }
        
        internal static string f3498c9a_c541_4a5a_b805_573286b4e765 {
            get {
                return ResourceManager.GetString("f3498c9a-c541-4a5a-b805-573286b4e765", resourceCulture);
            }
        }
        
        internal static string f349e01c_a092_4968_b6dd_2033fed683e1 {
            get {
                return ResourceManager.GetString("f349e01c-a092-4968-b6dd-2033fed683e1", resourceCulture);
            }
        }
        
        internal static string f34c8612_bb37_4a97_abde_f474774d6dbc {
            get {
                return ResourceManager.GetString("f34c8612-bb37-4a97-abde-f474774d6dbc", resourceCulture);
            }
        }
        
        internal static string f34edebc_f6ec_4470_a830_afec85d3e206 {
            get {
                return ResourceManager.GetString("f34edebc-f6ec-4470-a830-afec85d3e206", resourceCulture);
            }
        }
        
        internal static string f359ba86_9cc3_418e_a347_f2182081e97c {
            get {
                return ResourceManager.GetString("f359ba86-9cc3-418e-a347-f2182081e97c", resourceCulture);
            }
        }
        
        internal static string f35a239a_f92e_4c81_bddc_48988371edeb {
            get {
                return ResourceManager.GetString("f35a239a-f92e-4c81-bddc-48988371edeb", resourceCulture);
            }
        }
        
        internal static string f35f1ef5_37b4_4b40_81ac_7d9b72b04d48 {
            get {
                return ResourceManager.GetString("f35f1ef5-37b4-4b40-81ac-7d9b72b04d48", resourceCulture);
            }
        }
        
        internal static string f361665a_541f_4edd_ad23_a2dc09f39b22 {
            get {
                return ResourceManager.GetString("f361665a-541f-4edd-ad23-a2dc09f39b22", resourceCulture);
            }
        }
        
        internal static string f362a76a_4912_46e3_8624_94f7574443b2 {
            get {
                return ResourceManager.GetString("f362a76a-4912-46e3-8624-94f7574443b2", resourceCulture);
            }
        }
        
        internal static string f36491c0_ab46_41c8_821f_2dfbfa7122e9 {
            get {
                return ResourceManager.GetString("f36491c0-ab46-41c8-821f-2dfbfa7122e9", resourceCulture);
            }
        }
        
        internal static string f3653573_3e97_401b_bc07_e60fa9e390be {
            get {
                return ResourceManager.GetString("f3653573-3e97-401b-bc07-e60fa9e390be", resourceCulture);
            }
        }
        
        internal static string f368bdcd_cc02_4a7e_a564_f5323f471430 {
            get {
                return ResourceManager.GetString("f368bdcd-cc02-4a7e-a564-f5323f471430", resourceCulture);
            }
        }
        
        internal static string f369487c_4a4a_40b6_933e_e89f5917e45c {
            get {
                return ResourceManager.GetString("f369487c-4a4a-40b6-933e-e89f5917e45c", resourceCulture);
            }
        }
        
        internal static string f3746765_e142_4bef_83b4_f9c18e30841b {
            get {
                return ResourceManager.GetString("f3746765-e142-4bef-83b4-f9c18e30841b", resourceCulture);
            }
        }
        
        internal static string f3777d5b_1629_4c3a_97ce_dfeffba4f226 {
            get {
                return ResourceManager.GetString("f3777d5b-1629-4c3a-97ce-dfeffba4f226", resourceCulture);
            }
        }
        
        internal static string f3787c05_f895_4453_8702_ed672fe3e1f6 {
            get {
                return ResourceManager.GetString("f3787c05-f895-4453-8702-ed672fe3e1f6", resourceCulture);
            }
        }
        
        internal static string f37e1f93_731b_4dd5_867d_49db1124ca18 {
            get {
                return ResourceManager.GetString("f37e1f93-731b-4dd5-867d-49db1124ca18", resourceCulture);
            }
        }
        
        internal static string f37e639b_3413_4575_99d4_4393e31eb824 {
            get {
                return ResourceManager.GetString("f37e639b-3413-4575-99d4-4393e31eb824", resourceCulture);
            }
        }
        
        internal static string f37f291f_653f_40d9_9f66_e6943cecdd17 {
            get {
                return ResourceManager.GetString("f37f291f-653f-40d9-9f66-e6943cecdd17", resourceCulture);
            }
        }
        
        internal static string f3801d27_5385_4ab3_b090_3bf54997c5ca {
            get {
                return ResourceManager.GetString("f3801d27-5385-4ab3-b090-3bf54997c5ca", resourceCulture);
            }
        }
        
        internal static string f3858782_f1af_49e2_afee_905445464e28 {
            get {
                return ResourceManager.GetString("f3858782-f1af-49e2-afee-905445464e28", resourceCulture);
            }
        }
        
        internal static string f3876f89_0c1e_4018_8241_d13da46524fe {
            get {
                return ResourceManager.GetString("f3876f89-0c1e-4018-8241-d13da46524fe", resourceCulture);
            }
        }
        
        internal static string f38e8297_2f7e_4fd2_9ea1_cf353365d174 {
            get {
                return ResourceManager.GetString("f38e8297-2f7e-4fd2-9ea1-cf353365d174", resourceCulture);
            }
        }
        
        internal static string f392243e_b0cd_43ce_8888_b9ee4dae6de3 {
            get {
                return ResourceManager.GetString("f392243e-b0cd-43ce-8888-b9ee4dae6de3", resourceCulture);
            }
        }
        
        internal static string f3944e60_1978_4d0c_9950_e39563b4decd {
            get {
                return ResourceManager.GetString("f3944e60-1978-4d0c-9950-e39563b4decd", resourceCulture);
            }
        }
        
        internal static string f3997c1b_f7ad_4f4c_b727_a89d5de02388 {
            get {
                return ResourceManager.GetString("f3997c1b-f7ad-4f4c-b727-a89d5de02388", resourceCulture);
            }
        }
        
        internal static string f39ab648_d579_4ec5_befb_b1a8fa48efa8 {
            get {
                return ResourceManager.GetString("f39ab648-d579-4ec5-befb-b1a8fa48efa8", resourceCulture);
            }
        }
        
        internal static string f3a021f7_5ada_48a1_8e56_1d94ca6f9acd {
            get {
                return ResourceManager.GetString("f3a021f7-5ada-48a1-8e56-1d94ca6f9acd", resourceCulture);
            }
        }
        
        internal static string f3a5d19f_88df_4ce3_b4f3_9ed264f210f8 {
            get {
                return ResourceManager.GetString("f3a5d19f-88df-4ce3-b4f3-9ed264f210f8", resourceCulture);
            }
        }
        
        internal static string f3a643a0_fe8e_43f2_93dc_33447637ae77 {
            get {
                return ResourceManager.GetString("f3a643a0-fe8e-43f2-93dc-33447637ae77", resourceCulture);
            }
        }
        
        internal static string f3aa65fa_7a7f_4099_9ff1_a4213a792055 {
            get {
                return ResourceManager.GetString("f3aa65fa-7a7f-4099-9ff1-a4213a792055", resourceCulture);
            }
        }
        
        internal static string f3afbd38_3224_44db_924a_f859a152e71e {
            get {
                return ResourceManager.GetString("f3afbd38-3224-44db-924a-f859a152e71e", resourceCulture);
            }
        }
        
        internal static string f3b0cef0_f4b5_446a_8d76_32957ad5cb6a {
            get {
                return ResourceManager.GetString("f3b0cef0-f4b5-446a-8d76-32957ad5cb6a", resourceCulture);
            }
        }
        
        internal static string f3c5be6e_5ec3_4440_be31_0b552f5911f0 {
            get {
                return ResourceManager.GetString("f3c5be6e-5ec3-4440-be31-0b552f5911f0", resourceCulture);
            }
        }
    }
}
