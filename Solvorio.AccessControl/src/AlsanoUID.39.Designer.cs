namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _9b0e4ad8_9236_4f63_8ec5_6ae3df434e7a {
            get {
                return ResourceManager.GetString("9b0e4ad8-9236-4f63-8ec5-6ae3df434e7a", resourceCulture);
            }
        }
        
        internal static string _9b0fe5da_2933_4fcc_8d9f_ac3bbd236dfc {
            get {
                return ResourceManager.GetString("9b0fe5da-2933-4fcc-8d9f-ac3bbd236dfc", resourceCulture);
            }
        }
        
        internal static string _9b12087f_1074_45bd_991a_f0ef2db375ff {
            get {
                return ResourceManager.GetString("9b12087f-1074-45bd-991a-f0ef2db375ff", resourceCulture);
            }
        }
        
        internal static string _9b13538b_2223_4033_8a10_a7179e419974 {
            get {
                return ResourceManager.GetString("9b13538b-2223-4033-8a10-a7179e419974", resourceCulture);
            }
        }
        
        internal static string _9b151b4d_13ee_48f3_8c05_cf5d531b8ea8 {
            get {
                return ResourceManager.GetString("9b151b4d-13ee-48f3-8c05-cf5d531b8ea8", resourceCulture);
            }
        }
        
        internal static string _9b1eee2e_5b3e_4d54_8fbd_df0714b41042 {
            get {
                return ResourceManager.GetString("9b1eee2e-5b3e-4d54-8fbd-df0714b41042", resourceCulture);
            }
        }
        
        internal static string _9b203941_854c_4d5a_b2f9_963c7441a260 {
            get {
                return ResourceManager.GetString("9b203941-854c-4d5a-b2f9-963c7441a260", resourceCulture);
            }
        }
        
        internal static string _9b22e737_ca6e_4864_b03c_5614a8765de5 {
            get {
                return ResourceManager.GetString("9b22e737-ca6e-4864-b03c-5614a8765de5", resourceCulture);
            }
        }
        
        internal static string _9b26127a_f4c6_46e3_9dd8_1e9e1b4386e5 {
            get {
                return ResourceManager.GetString("9b26127a-f4c6-46e3-9dd8-1e9e1b4386e5", resourceCulture);
            }
        }
        
        internal static string _9b33a40e_d455_47ac_afb6_80f9b6e4cc29 {
            get {
                return ResourceManager.GetString("9b33a40e-d455-47ac-afb6-80f9b6e4cc29", resourceCulture);
            }
        }
        
        internal static string _9b34aaa7_cbac_428d_8c2b_485ea4e53267 {
            get {
                return ResourceManager.GetString("9b34aaa7-cbac-428d-8c2b-485ea4e53267", resourceCulture);
            }
        }
        
        internal static string _9b3a03e0_e6db_4b7d_af1c_37f854a53855 {
            get {
                return ResourceManager.GetString("9b3a03e0-e6db-4b7d-af1c-37f854a53855", resourceCulture);
            }
        }
        
        internal static string _9b50835b_209d_4d1b_85e6_3013065ae905 {
            get {
                return ResourceManager.GetString("9b50835b-209d-4d1b-85e6-3013065ae905", resourceCulture);
            }
        }
        
        internal static string _9b5f457f_ce7f_47d8_95bf_43140aa75909 {
            get {
                return ResourceManager.GetString("9b5f457f-ce7f-47d8-95bf-43140aa75909", resourceCulture);
            }
        }
        
        internal static string _9b5fb3f3_a7bd_4a9c_84b7_da7a9dc9cc75 {
            get {
                return ResourceManager.GetString("9b5fb3f3-a7bd-4a9c-84b7-da7a9dc9cc75", resourceCulture);
            }
        }
        
        internal static string _9b6055a8_c099_46e8_877c_8f18dd80b2ca {
            get {
                return ResourceManager.GetString("9b6055a8-c099-46e8-877c-8f18dd80b2ca", resourceCulture);
            }
        }
        
        internal static string _9b6392a7_4273_4afe_96c2_40f35fca3775 {
            get {
                return ResourceManager.GetString("9b6392a7-4273-4afe-96c2-40f35fca3775", resourceCulture);
            }
        }
        
        internal static string _9b692974_0299_48d9_8123_40ddb0642076 {
            get {
                return ResourceManager.GetString("9b692974-0299-48d9-8123-40ddb0642076", resourceCulture);
            }
        }
        
        internal static string _9b6c3308_f390_4cf8_b78a_a18a34e6561f {
            get {
                return ResourceManager.GetString("9b6c3308-f390-4cf8-b78a-a18a34e6561f", resourceCulture);
            }
        }
        
        internal static string _9b6cc5b5_dbb0_4851_9228_f77a22bcbd06 {
            get {
                return ResourceManager.GetString("9b6cc5b5-dbb0-4851-9228-f77a22bcbd06", resourceCulture);
            }
        }
        
        internal static string _9b6f5c37_9732_454d_bfe9_6b4009875b71 {
            get {
                return ResourceManager.GetString("9b6f5c37-9732-454d-bfe9-6b4009875b71", resourceCulture);
            }
        }
        
        internal static string _9b719eb6_3a4d_485b_9445_451b1c0fb580 {
            get {
                return ResourceManager.GetString("9b719eb6-3a4d-485b-9445-451b1c0fb580", resourceCulture);
            }
        }
        
        internal static string _9b728ed3_bfb0_4767_bd6c_0b9781284571 {
            get {
                return ResourceManager.GetString("9b728ed3-bfb0-4767-bd6c-0b9781284571", resourceCulture);
            }
        }
        
        internal static string _9b7866ed_d2ed_41d7_9cac_679ced7e7623 {
            get {
                return ResourceManager.GetString("9b7866ed-d2ed-41d7-9cac-679ced7e7623", resourceCulture);
            }
        }
        
        internal static string _9b7b9fff_9526_4e4b_9638_44d81b9911df {
            get {
                return ResourceManager.GetString("9b7b9fff-9526-4e4b-9638-44d81b9911df", resourceCulture);
            }
        }
        
        internal static string _9b7c0ec6_2bb4_432d_9d21_a0feb73f07f9 {
            get {
                return ResourceManager.GetString("9b7c0ec6-2bb4-432d-9d21-a0feb73f07f9", resourceCulture);
            }
        }
        
        internal static string _9b7c77dd_4e3e_4eda_a44f_146d83e9044d {
            get {
                return ResourceManager.GetString("9b7c77dd-4e3e-4eda-a44f-146d83e9044d", resourceCulture);
            }
        }
        
        internal static string _9b873f9a_69a9_43fe_81b0_d2a7d75705d3 {
            get {
                return ResourceManager.GetString("9b873f9a-69a9-43fe-81b0-d2a7d75705d3", resourceCulture);
            }
        }
        
        internal static string _9b94fbbf_ab06_4f13_a7a6_80435f7666f2 {
            get {
                return ResourceManager.GetString("9b94fbbf-ab06-4f13-a7a6-80435f7666f2", resourceCulture);
            }
        }
        
        internal static string _9b99ebc9_6f74_41ad_9c5e_8885bc6cd726 {
            get {
                return ResourceManager.GetString("9b99ebc9-6f74-41ad-9c5e-8885bc6cd726", resourceCulture);
            }
        }
        
        internal static string _9ba01666_7642_40d9_b4bf_45284e4184dd {
            get {
                return ResourceManager.GetString("9ba01666-7642-40d9-b4bf-45284e4184dd", resourceCulture);
            }
        }
        
        internal static string _9ba27ad7_777a_48e5_9a1e_c137621d1cc3 {
            get {
                return ResourceManager.GetString("9ba27ad7-777a-48e5-9a1e-c137621d1cc3", resourceCulture);
            }
        }
        
        internal static string _9bab2343_e5e5_443a_8257_951e3075db70 {
            get {
                return ResourceManager.GetString("9bab2343-e5e5-443a-8257-951e3075db70", resourceCulture);
            }
        }
        
        internal static string _9bae0da2_ebcb_4547_b29d_19c96fac3bec {
            get {
                return ResourceManager.GetString("9bae0da2-ebcb-4547-b29d-19c96fac3bec", resourceCulture);
            }
        }
        
        internal static string _9bb4fd0b_c64a_41ce_8a68_ba19dd577ad0 {
            get {
                return ResourceManager.GetString("9bb4fd0b-c64a-41ce-8a68-ba19dd577ad0", resourceCulture);
            }
        }
        
        internal static string _9bb740ef_ec6c_41b7_846f_660059b57864 {
            get {
                return ResourceManager.GetString("9bb740ef-ec6c-41b7-846f-660059b57864", resourceCulture);
            }
        }
        
        internal static string _9bb78462_e1e8_4c88_960f_f59b83b80863 {
            get {
                return ResourceManager.GetString("9bb78462-e1e8-4c88-960f-f59b83b80863", resourceCulture);
            }
        }
        
        internal static string _9bc7b946_8150_4567_8fa0_c857d3207a44 {
            get {
                return ResourceManager.GetString("9bc7b946-8150-4567-8fa0-c857d3207a44", resourceCulture);
            }
        }
        
        internal static string _9bd50bb0_5397_404d_97e2_df303ea671f5 {
            get {
                return ResourceManager.GetString("9bd50bb0-5397-404d-97e2-df303ea671f5", resourceCulture);
            }
        }
        
        internal static string _9bde8de4_0d05_4e08_8535_8e7b62a70ff4 {
            get {
                return ResourceManager.GetString("9bde8de4-0d05-4e08-8535-8e7b62a70ff4", resourceCulture);
            }
        }
        
        internal static string _9bdfb32e_d1b2_4cfa_887c_af8430330847 {
            get {
                return ResourceManager.GetString("9bdfb32e-d1b2-4cfa-887c-af8430330847", resourceCulture);
            }
        }
        
        internal static string _9be325c0_3fb1_40cf_950e_09504cfd1cca {
            get {
                return ResourceManager.GetString("9be325c0-3fb1-40cf-950e-09504cfd1cca", resourceCulture);
            }
        }
        
        internal static string _9bf53e5c_d5a8_4a61_9fe1_c0586364bc7a {
            get {
                return ResourceManager.GetString("9bf53e5c-d5a8-4a61-9fe1-c0586364bc7a", resourceCulture);
            }
        }
        
        internal static string _9bf55c7b_ea55_493a_841a_ee13004eef89 {
            get {
                return ResourceManager.GetString("9bf55c7b-ea55-493a-841a-ee13004eef89", resourceCulture);
            }
        }
        
        internal static string _9bf744fd_4310_409d_9351_c319f19643e6 {
            get {
                return ResourceManager.GetString("9bf744fd-4310-409d-9351-c319f19643e6", resourceCulture);
            }
        }
        
        internal static string _9bf787ab_b4de_422f_b791_e3dd84ed508b {
            get {
                return ResourceManager.GetString("9bf787ab-b4de-422f-b791-e3dd84ed508b", resourceCulture);
            }
        }
        
        internal static string _9bfd0424_d618_4ca1_be69_a2a731c54b27 {
            get {
                return ResourceManager.GetString("9bfd0424-d618-4ca1-be69-a2a731c54b27", resourceCulture);
            }
        }
        
        internal static string _9c014cfe_a28f_4e0b_b694_728ec574ad57 {
            get {
                return ResourceManager.GetString("9c014cfe-a28f-4e0b-b694-728ec574ad57", resourceCulture);
            }
        }
        
        internal static string _9c014e83_4ce8_436a_85a8_8c1d169d1658 {
            get {
                return ResourceManager.GetString("9c014e83-4ce8-436a-85a8-8c1d169d1658", resourceCulture);
            }
        }
        
        internal static string _9c047659_a76b_449d_97d1_ffc959313ec4 {
            get {
                return ResourceManager.GetString("9c047659-a76b-449d-97d1-ffc959313ec4", resourceCulture);
            }
        }
        
        internal static string _9c0cb19f_ef96_4ce4_aaff_f48abde94c6a {
            get {
                return ResourceManager.GetString("9c0cb19f-ef96-4ce4-aaff-f48abde94c6a", resourceCulture);
            }
        }
        
        internal static string _9c105bc2_1bf1_46c6_8707_96046a628853 {
            get {
                return ResourceManager.GetString("9c105bc2-1bf1-46c6-8707-96046a628853", resourceCulture);
            }
        }
        
        internal static string _9c12a869_4375_4918_8104_9f1d8931464e {
            get {
                return ResourceManager.GetString("9c12a869-4375-4918-8104-9f1d8931464e", resourceCulture);
            }
        }
        
        internal static string _9c156b80_f184_48c3_ad91_dd3b2c86e919 {
            get {
                return ResourceManager.GetString("9c156b80-f184-48c3-ad91-dd3b2c86e919", resourceCulture);
            }
        }
        
        internal static string _9c181830_0497_43d3_9663_d37e4f7022c6 {
            get {
                return ResourceManager.GetString("9c181830-0497-43d3-9663-d37e4f7022c6", resourceCulture);
            }
        }
        
        internal static string _9c2501d5_dfdb_4aa7_97ca_2433ff238969 {
            get {
                return ResourceManager.GetString("9c2501d5-dfdb-4aa7-97ca-2433ff238969", resourceCulture);
            }
        }
        
        internal static string _9c290cbc_d470_4c8c_aa2e_2588eabaebdf {
            get {
                return ResourceManager.GetString("9c290cbc-d470-4c8c-aa2e-2588eabaebdf", resourceCulture);
            }
        }
        
        internal static string _9c2b89a6_cfd8_410f_8d12_eb45dcdd7cd5 {
            get {
                return ResourceManager.GetString("9c2b89a6-cfd8-410f-8d12-eb45dcdd7cd5", resourceCulture);
            }
        }
        
        internal static string _9c31c032_7432_4b6e_b726_1ae1a3c18283 {
            get {
                return ResourceManager.GetString("9c31c032-7432-4b6e-b726-1ae1a3c18283", resourceCulture);
            }
        }
        
        internal static string _9c3d10a2_0483_49bf_afaf_9957ab034ccd {
            get {
                return ResourceManager.GetString("9c3d10a2-0483-49bf-afaf-9957ab034ccd", resourceCulture);
            }
        }
        
        internal static string _9c40c842_2df8_49c9_9d08_d7f8ec9a8db5 {
            get {
                return ResourceManager.GetString("9c40c842-2df8-49c9-9d08-d7f8ec9a8db5", resourceCulture);
            }
        }
        
        internal static string _9c44b307_e564_40a2_b6d2_697e64020b5b {
            get {
                return ResourceManager.GetString("9c44b307-e564-40a2-b6d2-697e64020b5b", resourceCulture);
            }
        }
        
        internal static string _9c49a7de_39d3_48aa_95cf_77f7f9764d0c {
            get {
                return ResourceManager.GetString("9c49a7de-39d3-48aa-95cf-77f7f9764d0c", resourceCulture);
            }
        }
        
        internal static string _9c4bf3ea_c268_4d2c_b264_da19dfca34c8 {
            get {
                return ResourceManager.GetString("9c4bf3ea-c268-4d2c-b264-da19dfca34c8", resourceCulture);
            }
        }
        
        internal static string _9c507b0e_0381_4557_bc7e_5707ee56069d {
            get {
                return ResourceManager.GetString("9c507b0e-0381-4557-bc7e-5707ee56069d", resourceCulture);
            }
        }
        
        internal static string _9c5085f0_61f5_461b_8d55_bf66209b8e97 {
            get {
                return ResourceManager.GetString("9c5085f0-61f5-461b-8d55-bf66209b8e97", resourceCulture);
            }
        }
        
        internal static string _9c55d9d6_933b_4cf2_bfdf_fab2793198e7 {
            get {
                return ResourceManager.GetString("9c55d9d6-933b-4cf2-bfdf-fab2793198e7", resourceCulture);
            }
        }
        
        internal static string _9c600a78_b748_4240_9323_f7f374935f5c {
            get {
                return ResourceManager.GetString("9c600a78-b748-4240-9323-f7f374935f5c", resourceCulture);
            }
        }
        
        internal static string _9c651c3c_cc60_42db_b205_987fbe2b612d {
            get {
                return ResourceManager.GetString("9c651c3c-cc60-42db-b205-987fbe2b612d", resourceCulture);
            }
        }
        
        internal static string _9c68ab03_d9ff_4668_87a8_80851c794def {
            get {
                return ResourceManager.GetString("9c68ab03-d9ff-4668-87a8-80851c794def", resourceCulture);
            }
        }
        
        internal static string _9c6ac566_808b_4755_9a5a_315ac559118d {
            get {
                return ResourceManager.GetString("9c6ac566-808b-4755-9a5a-315ac559118d", resourceCulture);
            }
        }
        
        internal static string _9c7a95e4_5a52_42a7_aef6_3615c7752966 {
            get {
                return ResourceManager.GetString("9c7a95e4-5a52-42a7-aef6-3615c7752966", resourceCulture);
            }
        }
        
        internal static string _9c7c4237_e6ff_4e82_bafa_1a7f36d66328 {
            get {
                return ResourceManager.GetString("9c7c4237-e6ff-4e82-bafa-1a7f36d66328", resourceCulture);
            }
        }
        
        internal static string _9c7f5476_4594_4c32_9bae_6cb9c1905150 {
            get {
                return ResourceManager.GetString("9c7f5476-4594-4c32-9bae-6cb9c1905150", resourceCulture);
            }
        }
        
        internal static string _9c931ebf_e7c9_4d3d_8d17_1d705f674a15 {
            get {
                return ResourceManager.GetString("9c931ebf-e7c9-4d3d-8d17-1d705f674a15", resourceCulture);
            }
        }
        
        internal static string _9c939d62_fe8b_4694_b912_354032c86fd5 {
            get {
                return ResourceManager.GetString("9c939d62-fe8b-4694-b912-354032c86fd5", resourceCulture);
            }
        }
        
        internal static string _9c93fa13_9ca0_4fe8_8437_d009948a248a {
            get {
                return ResourceManager.GetString("9c93fa13-9ca0-4fe8-8437-d009948a248a", resourceCulture);
            }
        }
        
        internal static string _9c9a64ab_03c4_4459_93b2_a7294a210cb9 {
            get {
                return ResourceManager.GetString("9c9a64ab-03c4-4459-93b2-a7294a210cb9", resourceCulture);
            }
        }
        
        internal static string _9ca46f8b_366e_4ea3_98a9_9500e673e55a {
            get {
                return ResourceManager.GetString("9ca46f8b-366e-4ea3-98a9-9500e673e55a", resourceCulture);
            }
        }
        
        internal static string _9ca85295_3fe0_49b7_85a6_015c64696112 {
            get {
                return ResourceManager.GetString("9ca85295-3fe0-49b7-85a6-015c64696112", resourceCulture);
            }
        }
        
        internal static string _9cab58e7_a0cb_4bcc_87d6_44aff4bdf69b {
            get {
                return ResourceManager.GetString("9cab58e7-a0cb-4bcc-87d6-44aff4bdf69b", resourceCulture);
            }
        }
        
        internal static string _9cad3509_466c_4376_99ec_2ce11b3f53a5 {
            get {
                return ResourceManager.GetString("9cad3509-466c-4376-99ec-2ce11b3f53a5", resourceCulture);
            }
        }
        
        internal static string _9caf6fc4_1c07_4c51_ab17_7ae10bdc29d4 {
            get {
                return ResourceManager.GetString("9caf6fc4-1c07-4c51-ab17-7ae10bdc29d4", resourceCulture);
            }
        }
        
        internal static string _9cb6f411_37bf_4c29_a6c2_5b26a955e5f5 {
            get {
                return ResourceManager.GetString("9cb6f411-37bf-4c29-a6c2-5b26a955e5f5", resourceCulture);
            }
        }
        
        internal static string _9cb9b0e2_e7c7_43e3_9147_2004d4fa6375 {
            get {
                return ResourceManager.GetString("9cb9b0e2-e7c7-43e3-9147-2004d4fa6375", resourceCulture);
            }
        }
        
        internal static string _9cc1d646_38c8_4960_8b28_974672608eae {
            get {
                return ResourceManager.GetString("9cc1d646-38c8-4960-8b28-974672608eae", resourceCulture);
            }
        }
        
        internal static string _9cc4c3a2_951a_4e80_946e_156510c6a50f {
            get {
                return ResourceManager.GetString("9cc4c3a2-951a-4e80-946e-156510c6a50f", resourceCulture);
            }
        }
        
        internal static string _9ccdc0c2_31ca_436e_b70c_235366474605 {
            get {
                return ResourceManager.GetString("9ccdc0c2-31ca-436e-b70c-235366474605", resourceCulture);
            }
        }
        
        internal static string _9cce7d0c_b64c_44de_a37b_56323a2ec91b {
            get {
                return ResourceManager.GetString("9cce7d0c-b64c-44de-a37b-56323a2ec91b", resourceCulture);
            }
        }
        
        internal static string _9ce7e07b_34c1_4caf_a394_a341f2d11f77 {
            get {
                return ResourceManager.GetString("9ce7e07b-34c1-4caf-a394-a341f2d11f77", resourceCulture);
            }
        }
        
        internal static string _9cecb498_57cc_442a_869a_5e49ef92f706 {
            get {
                return ResourceManager.GetString("9cecb498-57cc-442a-869a-5e49ef92f706", resourceCulture);
            }
        }
        
        internal static string _9cefcd1a_9b4e_4f84_be6f_e2855fe4f5fa {
            get {
                return ResourceManager.GetString("9cefcd1a-9b4e-4f84-be6f-e2855fe4f5fa", resourceCulture);
            }
        }
        
        internal static string _9cf69dfb_2209_4584_bac7_b43b6799b992 {
            get {
                return ResourceManager.GetString("9cf69dfb-2209-4584-bac7-b43b6799b992", resourceCulture);
            }
        }
        
        internal static string _9d06893c_f63d_46ef_9a37_beeac4008d2c {
            get {
                return ResourceManager.GetString("9d06893c-f63d-46ef-9a37-beeac4008d2c", resourceCulture);
            }
        }
        
        internal static string _9d0786b6_aa64_4882_b04a_917b4a8ac7fa {
            get {
                return ResourceManager.GetString("9d0786b6-aa64-4882-b04a-917b4a8ac7fa", resourceCulture);
            }
        }
        
        internal static string _9d159396_72a8_4e1e_918e_f824f5a9b28e {
            get {
                return ResourceManager.GetString("9d159396-72a8-4e1e-918e-f824f5a9b28e", resourceCulture);
            }
        }
        
        internal static string _9d25b3a0_09d7_4fc7_b4f0_103d2d2e141f {
            get {
                return ResourceManager.GetString("9d25b3a0-09d7-4fc7-b4f0-103d2d2e141f", resourceCulture);
            }
        }
        
        internal static string _9d25b846_24cd_4f6d_ab70_111f9cb19b39 {
            get {
                return ResourceManager.GetString("9d25b846-24cd-4f6d-ab70-111f9cb19b39", resourceCulture);
            }
        }
        
        internal static string _9d27d318_9b6a_4ce5_90d3_3a58043dd70d {
            get {
                return ResourceManager.GetString("9d27d318-9b6a-4ce5-90d3-3a58043dd70d", resourceCulture);
            }
        }
        
        internal static string _9d2b2670_ee97_4d92_959a_8fc44a17e682 {
            get {
                return ResourceManager.GetString("9d2b2670-ee97-4d92-959a-8fc44a17e682", resourceCulture);
            }
        }
        
        internal static string _9d2c0097_3127_49e1_b56a_da475164bb59 {
            get {
                return ResourceManager.GetString("9d2c0097-3127-49e1-b56a-da475164bb59", resourceCulture);
            }
        }
        
        internal static string _9d2e5ac3_ab34_4c0b_93a0_774350a51123 {
            get {
                return ResourceManager.GetString("9d2e5ac3-ab34-4c0b-93a0-774350a51123", resourceCulture);
            }
        }
        
        internal static string _9d3bd500_5f3e_4bf8_a7f1_48f765ed3d4d {
            get {
                return ResourceManager.GetString("9d3bd500-5f3e-4bf8-a7f1-48f765ed3d4d", resourceCulture);
            }
        }
        
        internal static string _9d483579_0d07_40ae_93ca_04c40d86828a {
            get {
                return ResourceManager.GetString("9d483579-0d07-40ae-93ca-04c40d86828a", resourceCulture);
            }
        }
        
        internal static string _9d5c1c5e_0da1_4d0c_95bc_310775089095 {
            get {
                return ResourceManager.GetString("9d5c1c5e-0da1-4d0c-95bc-310775089095", resourceCulture);
            }
        }
        
        internal static string _9d6550ff_e6ff_45b4_ae8b_958f8d67cf4c {
            get {
                return ResourceManager.GetString("9d6550ff-e6ff-45b4-ae8b-958f8d67cf4c", resourceCulture);
            }
        }
        
        internal static string _9d67cb8a_5a07_4e27_8575_561f2884a4f3 {
            get {
                return ResourceManager.GetString("9d67cb8a-5a07-4e27-8575-561f2884a4f3", resourceCulture);
            }
        }
        
        internal static string _9d82e122_1aea_445e_960c_e1345b52ef84 {
            get {
                return ResourceManager.GetString("9d82e122-1aea-445e-960c-e1345b52ef84", resourceCulture);
            }
        }
        
        internal static string _9d830f7b_ef63_4a23_a7c8_bcb8d6372744 {
            get {
                return ResourceManager.GetString("9d830f7b-ef63-4a23-a7c8-bcb8d6372744", resourceCulture);
            }
        }
        
        internal static string _9d86db5a_a452_40c2_97c5_08f7ecf2e7c3 {
            get {
                return ResourceManager.GetString("9d86db5a-a452-40c2-97c5-08f7ecf2e7c3", resourceCulture);
            }
        }
        
        internal static string _9d8aeaae_9348_4ba3_bbc9_ba0402d2df35 {
            get {
                return ResourceManager.GetString("9d8aeaae-9348-4ba3-bbc9-ba0402d2df35", resourceCulture);
            }
        }
        
        internal static string _9d92ae1c_f990_415b_98f4_7a9d1b4fc3a6 {
            get {
                return ResourceManager.GetString("9d92ae1c-f990-415b-98f4-7a9d1b4fc3a6", resourceCulture);
            }
        }
        
        internal static string _9da1c60b_e3ce_419e_a763_e4f1e34d5e32 {
            get {
                return ResourceManager.GetString("9da1c60b-e3ce-419e-a763-e4f1e34d5e32", resourceCulture);
            }
        }
        
        internal static string _9da624e9_f9a7_44ce_9c80_71dc3fe5e158 {
            get {
                return ResourceManager.GetString("9da624e9-f9a7-44ce-9c80-71dc3fe5e158", resourceCulture);
            }
        }
        
        internal static string _9db00ae7_c5b4_4aaa_83d8_8ffaf11de064 {
            get {
                return ResourceManager.GetString("9db00ae7-c5b4-4aaa-83d8-8ffaf11de064", resourceCulture);
            }
        }
        
        internal static string _9db745be_223d_4878_89f1_03c6fa33f25b {
            get {
                return ResourceManager.GetString("9db745be-223d-4878-89f1-03c6fa33f25b", resourceCulture);
            }
        }
        
        internal static string _9dbb33f1_a1bc_4b56_857b_854a2be95fdc {
            get {
                return ResourceManager.GetString("9dbb33f1-a1bc-4b56-857b-854a2be95fdc", resourceCulture);
            }
        }
        
        internal static string _9dc2d5b0_47a3_4093_a541_4352c9f30a67 {
            get {
                return ResourceManager.GetString("9dc2d5b0-47a3-4093-a541-4352c9f30a67", resourceCulture);
            }
        }
        
        internal static string _9dcc1503_b89e_4e37_a5fa_ee01043a66bb {
            get {
                return ResourceManager.GetString("9dcc1503-b89e-4e37-a5fa-ee01043a66bb", resourceCulture);
            }
        }
        
        internal static string _9dd4d161_4a10_4d39_a414_cda93d14d899 {
            get {
                return ResourceManager.GetString("9dd4d161-4a10-4d39-a414-cda93d14d899", resourceCulture);
            }
        }
        
        internal static string _9dd8ed45_90fd_4286_89fa_be54c6842bdd {
            get {
                return ResourceManager.GetString("9dd8ed45-90fd-4286-89fa-be54c6842bdd", resourceCulture);
            }
        }
        
        internal static string _9dd96a50_4bfb_4f2f_9987_3549bc469edb {
            get {
                return ResourceManager.GetString("9dd96a50-4bfb-4f2f-9987-3549bc469edb", resourceCulture);
            }
        }
        
        internal static string _9ddbdad2_abf7_4312_a9e2_8879d1ba7a18 {
            get {
                return ResourceManager.GetString("9ddbdad2-abf7-4312-a9e2-8879d1ba7a18", resourceCulture);
            }
        }
        
        internal static string _9de0f41d_cc94_4fed_a2a8_f77a4148badd {
            get {
                return ResourceManager.GetString("9de0f41d-cc94-4fed-a2a8-f77a4148badd", resourceCulture);
            }
        }
        
        internal static string _9de421a3_28f6_4ae7_8805_9f8f67eaae6e {
            get {
                return ResourceManager.GetString("9de421a3-28f6-4ae7-8805-9f8f67eaae6e", resourceCulture);
            }
        }
        
        internal static string _9dea4eed_cdf6_4c21_ab03_2e57a17fd69e {
            get {
                return ResourceManager.GetString("9dea4eed-cdf6-4c21-ab03-2e57a17fd69e", resourceCulture);
            }
        }
        
        internal static string _9debfbe4_6724_44c0_a5eb_9ae3ed71b7de {
            get {
                return ResourceManager.GetString("9debfbe4-6724-44c0-a5eb-9ae3ed71b7de", resourceCulture);
            }
        }
        
        internal static string _9df41958_d62b_4e18_8471_3b2766314d6e {
            get {
                return ResourceManager.GetString("9df41958-d62b-4e18-8471-3b2766314d6e", resourceCulture);
            }
        }
        
        internal static string _9df9a951_6e16_422a_ac13_148573d45c3f {
            get {
                return ResourceManager.GetString("9df9a951-6e16-422a-ac13-148573d45c3f", resourceCulture);
            }
        }
        
        internal static string _9df9b58c_3b7c_4c46_aa80_1ddd64b5a28c {
            get {
                return ResourceManager.GetString("9df9b58c-3b7c-4c46-aa80-1ddd64b5a28c", resourceCulture);
            }
        }
        
        internal static string _9dff5ff9_7835_4dd0_9409_95f59c483709 {
            get {
                return ResourceManager.GetString("9dff5ff9-7835-4dd0-9409-95f59c483709", resourceCulture);
            }
        }
        
        internal static string _9e00cc33_d46c_4434_a630_20e009074192 {
            get {
                return ResourceManager.GetString("9e00cc33-d46c-4434-a630-20e009074192", resourceCulture);
            }
        }
        
        internal static string _9e034bd5_1e36_442d_afb9_57d1f2623f9b {
            get {
                return ResourceManager.GetString("9e034bd5-1e36-442d-afb9-57d1f2623f9b", resourceCulture);
            }
        }
        
        internal static string _9e0a0475_56b5_4e99_8f6d_ba8c52616bb6 {
            get {
                return ResourceManager.GetString("9e0a0475-56b5-4e99-8f6d-ba8c52616bb6", resourceCulture);
            }
        }
        
        internal static string _9e0b0115_c20c_4756_a561_0b5aa8c55500 {
            get {
                return ResourceManager.GetString("9e0b0115-c20c-4756-a561-0b5aa8c55500", resourceCulture);
            }
        }
        
        internal static string _9e0c1b6c_cd2d_437c_8fe4_138c0a4f9f25 {
            get {
                return ResourceManager.GetString("9e0c1b6c-cd2d-437c-8fe4-138c0a4f9f25", resourceCulture);
            }
        }
        
        internal static string _9e0f0717_8b73_4185_a950_252f672cf4ef {
            get {
                return ResourceManager.GetString("9e0f0717-8b73-4185-a950-252f672cf4ef", resourceCulture);
            }
        }
        
        internal static string _9e15afd3_118d_47d1_bd4d_dedf5b63d883 {
            get {
                return ResourceManager.GetString("9e15afd3-118d-47d1-bd4d-dedf5b63d883", resourceCulture);
            }
        }
        
        internal static string _9e173c68_12a0_422a_9c10_83549ee316a0 {
            get {
                return ResourceManager.GetString("9e173c68-12a0-422a-9c10-83549ee316a0", resourceCulture);
            }
        }
    }
}
