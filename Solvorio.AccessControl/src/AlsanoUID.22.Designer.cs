namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _585c2c82_8665_41cc_892b_7788bbaa3cea {
            get {
                return ResourceManager.GetString("585c2c82-8665-41cc-892b-7788bbaa3cea", resourceCulture);
            }
        }
        
        internal static string _585c36b5_d894_41a2_b18e_754c32786aee {
            get {
                return ResourceManager.GetString("585c36b5-d894-41a2-b18e-754c32786aee", resourceCulture);
            }
        }
        
        internal static string _585f27f9_24b5_4c83_a669_4c8266501f9a {
            get {
                return ResourceManager.GetString("585f27f9-24b5-4c83-a669-4c8266501f9a", resourceCulture);
            }
        }
        
        internal static string _5865ed84_47aa_4fff_be2e_140ab8f2c171 {
            get {
                return ResourceManager.GetString("5865ed84-47aa-4fff-be2e-140ab8f2c171", resourceCulture);
            }
        }
        
        internal static string _586d0022_33f7_482c_9166_d5c789326a21 {
            get {
                return ResourceManager.GetString("586d0022-33f7-482c-9166-d5c789326a21", resourceCulture);
            }
        }
        
        internal static string _5872b678_6555_4d3d_8c6c_82d7f6dd5a49 {
            get {
                return ResourceManager.GetString("5872b678-6555-4d3d-8c6c-82d7f6dd5a49", resourceCulture);
            }
        }
        
        internal static string _58747a5d_0bb0_417d_841a_8952d7ae4313 {
            get {
                return ResourceManager.GetString("58747a5d-0bb0-417d-841a-8952d7ae4313", resourceCulture);
            }
        }
        
        internal static string _5875e9ea_8237_4d34_b6ec_a35595785d41 {
            get {
                return ResourceManager.GetString("5875e9ea-8237-4d34-b6ec-a35595785d41", resourceCulture);
            }
        }
        
        internal static string _588a698a_4f9b_4d5a_baa7_5c77278882b0 {
            get {
                return ResourceManager.GetString("588a698a-4f9b-4d5a-baa7-5c77278882b0", resourceCulture);
            }
        }
        
        internal static string _588ce8c8_451e_482d_b1fc_c05ead47f68e {
            get {
                return ResourceManager.GetString("588ce8c8-451e-482d-b1fc-c05ead47f68e", resourceCulture);
            }
        }
        
        internal static string _58900176_07d6_4e63_8b37_9c4723ba3be6 {
            get {
                return ResourceManager.GetString("58900176-07d6-4e63-8b37-9c4723ba3be6", resourceCulture);
            }
        }
        
        internal static string _589321c0_cff3_4558_9e4b_f3304420cfb5 {
            get {
                return ResourceManager.GetString("589321c0-cff3-4558-9e4b-f3304420cfb5", resourceCulture);
            }
        }
        
        internal static string _589b67f0_4460_4ae5_8f73_97d5f59060b5 {
            get {
                return ResourceManager.GetString("589b67f0-4460-4ae5-8f73-97d5f59060b5", resourceCulture);
            }
        }
        
        internal static string _58ac6ef9_61ca_424d_8045_12271f1ec3d3 {
            get {
                return ResourceManager.GetString("58ac6ef9-61ca-424d-8045-12271f1ec3d3", resourceCulture);
            }
        }
        
        internal static string _58b5d11a_b51a_4df5_b436_0bd846fcfb91 {
            get {
                return ResourceManager.GetString("58b5d11a-b51a-4df5-b436-0bd846fcfb91", resourceCulture);
            }
        }
        
        internal static string _58b71579_bebc_405d_a6e8_34195275359f {
            get {
                return ResourceManager.GetString("58b71579-bebc-405d-a6e8-34195275359f", resourceCulture);
            }
        }
        
        internal static string _58bae922_1a92_4ac6_b6b3_b83d75990eed {
            get {
                return ResourceManager.GetString("58bae922-1a92-4ac6-b6b3-b83d75990eed", resourceCulture);
            }
        }
        
        internal static string _58c217c3_c7c2_4167_a505_67a3cb7abb70 {
            get {
                return ResourceManager.GetString("58c217c3-c7c2-4167-a505-67a3cb7abb70", resourceCulture);
            }
        }
        
        internal static string _58c408c8_c388_4c26_9817_1e86275c1d93 {
            get {
                return ResourceManager.GetString("58c408c8-c388-4c26-9817-1e86275c1d93", resourceCulture);
            }
        }
        
        internal static string _58c6833a_04cc_4094_9644_cb07f1be4c73 {
            get {
                return ResourceManager.GetString("58c6833a-04cc-4094-9644-cb07f1be4c73", resourceCulture);
            }
        }
        
        internal static string _58cac550_836e_431a_a48f_1618eadf3c07 {
            get {
                return ResourceManager.GetString("58cac550-836e-431a-a48f-1618eadf3c07", resourceCulture);
            }
        }
        
        internal static string _58cafd51_2acb_4edd_a678_1e72e0f367cb {
            get {
                return ResourceManager.GetString("58cafd51-2acb-4edd-a678-1e72e0f367cb", resourceCulture);
            }
        }
        
        internal static string _58cf9e38_8763_4ba4_93ba_e1b5c595775a {
            get {
                return ResourceManager.GetString("58cf9e38-8763-4ba4-93ba-e1b5c595775a", resourceCulture);
            }
        }
        
        internal static string _58d1ecef_0b17_4696_a29f_cb7ea14d62a8 {
            get {
                return ResourceManager.GetString("58d1ecef-0b17-4696-a29f-cb7ea14d62a8", resourceCulture);
            }
        }
        
        internal static string _58de271a_7286_47ee_83eb_c290783a79d1 {
            get {
                return ResourceManager.GetString("58de271a-7286-47ee-83eb-c290783a79d1", resourceCulture);
            }
        }
        
        internal static string _58e8da85_005d_4e1f_965c_4bbe34eca5d2 {
            get {
                return ResourceManager.GetString("58e8da85-005d-4e1f-965c-4bbe34eca5d2", resourceCulture);
            }
        }
        
        internal static string _58eae989_abaf_4bb4_a064_d3a87cb6b58e {
            get {
                return ResourceManager.GetString("58eae989-abaf-4bb4-a064-d3a87cb6b58e", resourceCulture);
            }
        }
        
        internal static string _58f69c11_1980_415d_a6fd_9052545ec7d6 {
            get {
                return ResourceManager.GetString("58f69c11-1980-415d-a6fd-9052545ec7d6", resourceCulture);
            }
        }
        
        internal static string _58f7c009_b14d_41b6_8c5b_25ee7ca22e5b {
            get {
                return ResourceManager.GetString("58f7c009-b14d-41b6-8c5b-25ee7ca22e5b", resourceCulture);
            }
        }
        
        internal static string _590c8627_c9a1_4140_aaf2_1820ef2157f0 {
            get {
                return ResourceManager.GetString("590c8627-c9a1-4140-aaf2-1820ef2157f0", resourceCulture);
            }
        }
        
        internal static string _5913264c_a18f_4489_8dac_81e6fbf2b7b6 {
            get {
                return ResourceManager.GetString("5913264c-a18f-4489-8dac-81e6fbf2b7b6", resourceCulture);
            }
        }
        
        internal static string _5914f011_06d5_4177_aa8d_ec3f138a0b70 {
            get {
                return ResourceManager.GetString("5914f011-06d5-4177-aa8d-ec3f138a0b70", resourceCulture);
            }
        }
        
        internal static string _59160e1f_3dc1_43e7_b614_50ef6ae3ab29 {
            get {
                return ResourceManager.GetString("59160e1f-3dc1-43e7-b614-50ef6ae3ab29", resourceCulture);
            }
        }
        
        internal static string _591b9e26_33fe_42ee_850a_a22605ef7a16 {
            get {
                return ResourceManager.GetString("591b9e26-33fe-42ee-850a-a22605ef7a16", resourceCulture);
            }
        }
        
        internal static string _59209c85_ad6c_4b12_b1d1_fab18e3d7c0a {
            get {
                return ResourceManager.GetString("59209c85-ad6c-4b12-b1d1-fab18e3d7c0a", resourceCulture);
            }
        }
        
        internal static string _5925f04a_df68_4ab7_ac20_326ed3218718 {
            get {
                return ResourceManager.GetString("5925f04a-df68-4ab7-ac20-326ed3218718", resourceCulture);
            }
        }
        
        internal static string _5929537f_ce26_434c_a475_781cf5a5afe5 {
            get {
                return ResourceManager.GetString("5929537f-ce26-434c-a475-781cf5a5afe5", resourceCulture);
            }
        }
        
        internal static string _592d59d9_10b3_4012_bd86_c8661eb07194 {
            get {
                return ResourceManager.GetString("592d59d9-10b3-4012-bd86-c8661eb07194", resourceCulture);
            }
        }
        
        internal static string _5930f4b2_6eb7_40ff_91aa_50cfd6c37f36 {
            get {
                return ResourceManager.GetString("5930f4b2-6eb7-40ff-91aa-50cfd6c37f36", resourceCulture);
            }
        }
        
        internal static string _593476e6_7605_4c2e_a671_6995d6ccc0b4 {
            get {
                return ResourceManager.GetString("593476e6-7605-4c2e-a671-6995d6ccc0b4", resourceCulture);
            }
        }
        
        internal static string _59371ddb_e19c_48f9_bd50_e515bbee5144 {
            get {
                return ResourceManager.GetString("59371ddb-e19c-48f9-bd50-e515bbee5144", resourceCulture);
            }
        }
        
        internal static string _5940cd35_1536_4cc6_bf16_37298fd88c52 {
            get {
                return ResourceManager.GetString("5940cd35-1536-4cc6-bf16-37298fd88c52", resourceCulture);
            }
        }
        
        internal static string _5946f9b9_c7f6_4120_ac0d_bc7e7d66c625 {
            get {
                return ResourceManager.GetString("5946f9b9-c7f6-4120-ac0d-bc7e7d66c625", resourceCulture);
            }
        }
        
        internal static string _5947b9c1_a822_4e45_a08b_99a99316a177 {
            get {
                return ResourceManager.GetString("5947b9c1-a822-4e45-a08b-99a99316a177", resourceCulture);
            }
        }
        
        internal static string _5948dbc4_e430_4261_b1a1_645e57fd128c {
            get {
                return ResourceManager.GetString("5948dbc4-e430-4261-b1a1-645e57fd128c", resourceCulture);
            }
        }
        
        internal static string _594c36e2_5a77_4a05_a7d5_3b75b416b3b8 {
            get {
                return ResourceManager.GetString("594c36e2-5a77-4a05-a7d5-3b75b416b3b8", resourceCulture);
            }
        }
        
        internal static string _594ca1e2_b7ae_424d_b33e_f505dd0b5197 {
            get {
                return ResourceManager.GetString("594ca1e2-b7ae-424d-b33e-f505dd0b5197", resourceCulture);
            }
        }
        
        internal static string _594db793_e03d_477e_9d13_c895f74c4a66 {
            get {
                return ResourceManager.GetString("594db793-e03d-477e-9d13-c895f74c4a66", resourceCulture);
            }
        }
        
        internal static string _595141c5_c29b_4a51_a9b7_e6d18a362ff8 {
            get {
                return ResourceManager.GetString("595141c5-c29b-4a51-a9b7-e6d18a362ff8", resourceCulture);
            }
        }
        
        internal static string _59536201_7d1f_49de_9fa5_c6cc853818c5 {
            get {
                return ResourceManager.GetString("59536201-7d1f-49de-9fa5-c6cc853818c5", resourceCulture);
            }
        }
        
        internal static string _595e5a65_6b36_4c50_9db4_c695edbb9b4c {
            get {
                return ResourceManager.GetString("595e5a65-6b36-4c50-9db4-c695edbb9b4c", resourceCulture);
            }
        }
        
        internal static string _5964a3a1_9c8e_418a_bb94_2ab1945064ba {
            get {
                return ResourceManager.GetString("5964a3a1-9c8e-418a-bb94-2ab1945064ba", resourceCulture);
            }
        }
        
        internal static string _596b847a_0d58_4590_be86_1ba541d70de3 {
            get {
                return ResourceManager.GetString("596b847a-0d58-4590-be86-1ba541d70de3", resourceCulture);
            }
        }
        
        internal static string _596b98f6_d552_4858_a2c9_157b55c1afc1 {
            get {
                return ResourceManager.GetString("596b98f6-d552-4858-a2c9-157b55c1afc1", resourceCulture);
            }
        }
        
        internal static string _596ee3f8_bb7c_4217_959b_7668791f79a5 {
            get {
                return ResourceManager.GetString("596ee3f8-bb7c-4217-959b-7668791f79a5", resourceCulture);
            }
        }
        
        internal static string _598943c2_4059_495b_8592_a114f4412b73 {
            get {
                return ResourceManager.GetString("598943c2-4059-495b-8592-a114f4412b73", resourceCulture);
            }
        }
        
        internal static string _5989a34c_1018_421a_8ad9_e0ea13103f91 {
            get {
                return ResourceManager.GetString("5989a34c-1018-421a-8ad9-e0ea13103f91", resourceCulture);
            }
        }
        
        internal static string _5996e9ac_5de5_49b9_8254_99a29c441918 {
            get {
                return ResourceManager.GetString("5996e9ac-5de5-49b9-8254-99a29c441918", resourceCulture);
            }
        }
        
        internal static string _59bf2894_803f_44b6_82e3_7a2223baaa85 {
            get {
                return ResourceManager.GetString("59bf2894-803f-44b6-82e3-7a2223baaa85", resourceCulture);
            }
        }
        
        internal static string _59c41feb_0f40_4102_b6b8_0785ba9acc71 {
            get {
                return ResourceManager.GetString("59c41feb-0f40-4102-b6b8-0785ba9acc71", resourceCulture);
            }
        }
        
        internal static string _59c79104_bbb7_440b_b828_e4c7b6b2f69e {
            get {
                return ResourceManager.GetString("59c79104-bbb7-440b-b828-e4c7b6b2f69e", resourceCulture);
            }
        }
        
        internal static string _59cf9ea3_4ae5_4ee7_8d15_6dab09cd86c6 {
            get {
                return ResourceManager.GetString("59cf9ea3-4ae5-4ee7-8d15-6dab09cd86c6", resourceCulture);
            }
        }
        
        internal static string _59d7b531_5cee_4994_bb1f_3e8183a2fa84 {
            get {
                return ResourceManager.GetString("59d7b531-5cee-4994-bb1f-3e8183a2fa84", resourceCulture);
            }
        }
        
        internal static string _59d91c5e_1f2c_4c3b_827a_a0d32c75746d {
            get {
                return ResourceManager.GetString("59d91c5e-1f2c-4c3b-827a-a0d32c75746d", resourceCulture);
            }
        }
        
        internal static string _59dcce58_5d7e_4a3b_ada2_911a1e75a882 {
            get {
                return ResourceManager.GetString("59dcce58-5d7e-4a3b-ada2-911a1e75a882", resourceCulture);
            }
        }
        
        internal static string _59e73f4d_ec83_48dd_9a84_15382c2ba2dd {
            get {
                return ResourceManager.GetString("59e73f4d-ec83-48dd-9a84-15382c2ba2dd", resourceCulture);
            }
        }
        
        internal static string _59eb1c1e_3682_4c4c_a70f_3148cf4024c5 {
            get {
                return ResourceManager.GetString("59eb1c1e-3682-4c4c-a70f-3148cf4024c5", resourceCulture);
            }
        }
        
        internal static string _59f3c4e5_8d1b_4ca8_847d_70f05be5f801 {
            get {
                return ResourceManager.GetString("59f3c4e5-8d1b-4ca8-847d-70f05be5f801", resourceCulture);
            }
        }
        
        internal static string _59fafe6e_a0e5_4814_9f23_3603c4cfd0d4 {
            get {
                return ResourceManager.GetString("59fafe6e-a0e5-4814-9f23-3603c4cfd0d4", resourceCulture);
            }
        }
        
        internal static string _59fb94df_7f21_4a21_b7f2_7ecb51d4d4e1 {
            get {
                return ResourceManager.GetString("59fb94df-7f21-4a21-b7f2-7ecb51d4d4e1", resourceCulture);
            }
        }
        
        internal static string _59fe7ccb_45cf_4817_94c4_a5970e0ecf6f {
            get {
                return ResourceManager.GetString("59fe7ccb-45cf-4817-94c4-a5970e0ecf6f", resourceCulture);
            }
        }
        
        internal static string _5a01491e_c71b_48b6_8ef8_e9f8e6258774 {
            get {
                return ResourceManager.GetString("5a01491e-c71b-48b6-8ef8-e9f8e6258774", resourceCulture);
            }
        }
        
        internal static string _5a043817_c2af_40e7_b605_ed8cb1dc4c3c {
            get {
                return ResourceManager.GetString("5a043817-c2af-40e7-b605-ed8cb1dc4c3c", resourceCulture);
            }
        }
        
        internal static string _5a0577d8_925c_4382_98a7_05b0823f0533 {
            get {
                return ResourceManager.GetString("5a0577d8-925c-4382-98a7-05b0823f0533", resourceCulture);
            }
        }
        
        internal static string _5a12a328_94f8_466f_b0a7_e4343300ba18 {
            get {
                return ResourceManager.GetString("5a12a328-94f8-466f-b0a7-e4343300ba18", resourceCulture);
            }
        }
        
        internal static string _5a14143b_0a20_442e_963f_3c2257fb3bc1 {
            get {
                return ResourceManager.GetString("5a14143b-0a20-442e-963f-3c2257fb3bc1", resourceCulture);
            }
        }
        
        internal static string _5a1512ce_e83b_4045_a793_51fa1443a66d {
            get {
                return ResourceManager.GetString("5a1512ce-e83b-4045-a793-51fa1443a66d", resourceCulture);
            }
        }
        
        internal static string _5a1dd448_bbf8_44ec_a697_492a81803eea {
            get {
                return ResourceManager.GetString("5a1dd448-bbf8-44ec-a697-492a81803eea", resourceCulture);
            }
        }
        
        internal static string _5a1eb4b9_838b_418e_b3ba_98584f38c931 {
            get {
                return ResourceManager.GetString("5a1eb4b9-838b-418e-b3ba-98584f38c931", resourceCulture);
            }
        }
        
        internal static string _5a26325f_8493_4c11_a2b0_6e4adec8b8e4 {
            get {
                return ResourceManager.GetString("5a26325f-8493-4c11-a2b0-6e4adec8b8e4", resourceCulture);
            }
        }
        
        internal static string _5a292f7f_2905_4083_973d_d3d10899d6c8 {
            get {
                return ResourceManager.GetString("5a292f7f-2905-4083-973d-d3d10899d6c8", resourceCulture);
            }
        }
        
        internal static string _5a32337b_a616_43ab_9d4b_adbf77d0d21c {
            get {
                return ResourceManager.GetString("5a32337b-a616-43ab-9d4b-adbf77d0d21c", resourceCulture);
            }
        }
        
        internal static string _5a3c3c9c_db1c_49d0_a389_9c503e21cb31 {
            get {
                return ResourceManager.GetString("5a3c3c9c-db1c-49d0-a389-9c503e21cb31", resourceCulture);
            }
        }
        
        internal static string _5a415ac7_4af7_478b_9d2e_11c7df584f4b {
            get {
                return ResourceManager.GetString("5a415ac7-4af7-478b-9d2e-11c7df584f4b", resourceCulture);
            }
        }
        
        internal static string _5a42e35c_aa08_4c9d_99b3_d5720e9ff49e {
            get {
                return ResourceManager.GetString("5a42e35c-aa08-4c9d-99b3-d5720e9ff49e", resourceCulture);
            }
        }
        
        internal static string _5a4999ec_8071_4701_812c_c0a95d51fece {
            get {
                return ResourceManager.GetString("5a4999ec-8071-4701-812c-c0a95d51fece", resourceCulture);
            }
        }
        
        internal static string _5a4af0f9_070e_464d_bb75_28931cd9355e {
            get {
                return ResourceManager.GetString("5a4af0f9-070e-464d-bb75-28931cd9355e", resourceCulture);
            }
        }
        
        internal static string _5a555969_e0a9_4452_92ca_5ad1acda8896 {
            get {
                return ResourceManager.GetString("5a555969-e0a9-4452-92ca-5ad1acda8896", resourceCulture);
            }
        }
        
        internal static string _5a58b13b_cd89_4663_a81f_2978c8974886 {
            get {
                return ResourceManager.GetString("5a58b13b-cd89-4663-a81f-2978c8974886", resourceCulture);
            }
        }
        
        internal static string _5a5ab9cd_b7d7_4c2d_b6a7_ee757b38370c {
            get {
                return ResourceManager.GetString("5a5ab9cd-b7d7-4c2d-b6a7-ee757b38370c", resourceCulture);
            }
        }
        
        internal static string _5a5d5b9a_e4d9_4247_a257_e5c5154e0bab {
            get {
                return ResourceManager.GetString("5a5d5b9a-e4d9-4247-a257-e5c5154e0bab", resourceCulture);
            }
        }
        
        internal static string _5a6ba848_7ee8_42c2_9dbd_9da8dd855fae {
            get {
                return ResourceManager.GetString("5a6ba848-7ee8-42c2-9dbd-9da8dd855fae", resourceCulture);
            }
        }
        
        internal static string _5a6d319d_bdae_432d_9b06_e2d7709cc930 {
            get {
                return ResourceManager.GetString("5a6d319d-bdae-432d-9b06-e2d7709cc930", resourceCulture);
            }
        }
        
        internal static string _5a708c73_0adb_461d_85c3_a360a56c2cfa {
            get {
                return ResourceManager.GetString("5a708c73-0adb-461d-85c3-a360a56c2cfa", resourceCulture);
            }
        }
        
        internal static string _5a7252e8_dcf9_4c85_96e6_e1ca95efd0fb {
            get {
                return ResourceManager.GetString("5a7252e8-dcf9-4c85-96e6-e1ca95efd0fb", resourceCulture);
            }
        }
        
        internal static string _5a751a11_5db2_45a3_8736_8afcd0d28019 {
            get {
                return ResourceManager.GetString("5a751a11-5db2-45a3-8736-8afcd0d28019", resourceCulture);
            }
        }
        
        internal static string _5a75cd06_7232_4315_a559_372d65b3683a {
            get {
                return ResourceManager.GetString("5a75cd06-7232-4315-a559-372d65b3683a", resourceCulture);
            }
        }
        
        internal static string _5a82ecab_3702_4fae_b3d1_4c6ff8fbed69 {
            get {
                return ResourceManager.GetString("5a82ecab-3702-4fae-b3d1-4c6ff8fbed69", resourceCulture);
            }
        }
        
        internal static string _5a8756fb_1464_465b_a7b1_4bfa53e6ba40 {
            get {
                return ResourceManager.GetString("5a8756fb-1464-465b-a7b1-4bfa53e6ba40", resourceCulture);
            }
        }
        
        internal static string _5a944f59_c76a_4c75_ad48_2b6df3fa8146 {
            get {
                return ResourceManager.GetString("5a944f59-c76a-4c75-ad48-2b6df3fa8146", resourceCulture);
            }
        }
        
        internal static string _5a959452_e84c_4a0b_b40c_729e4635b953 {
            get {
                return ResourceManager.GetString("5a959452-e84c-4a0b-b40c-729e4635b953", resourceCulture);
            }
        }
        
        internal static string _5a992dd5_11be_4a04_90a6_4dd589d62f7a {
            get {
                return ResourceManager.GetString("5a992dd5-11be-4a04-90a6-4dd589d62f7a", resourceCulture);
            }
        }
        
        internal static string _5a9d8117_c16c_4f1d_a875_005c05023ce5 {
            get {
                return ResourceManager.GetString("5a9d8117-c16c-4f1d-a875-005c05023ce5", resourceCulture);
            }
        }
        
        internal static string _5a9fec5b_ee29_4675_bd03_b25d6915fe24 {
            get {
                return ResourceManager.GetString("5a9fec5b-ee29-4675-bd03-b25d6915fe24", resourceCulture);
            }
        }
        
        internal static string _5aadd1fc_65aa_417c_a44d_27c2312e486b {
            get {
                return ResourceManager.GetString("5aadd1fc-65aa-417c-a44d-27c2312e486b", resourceCulture);
            }
        }
        
        internal static string _5ac37df3_6163_4072_8d3d_6deaeb9bbdba {
            get {
                return ResourceManager.GetString("5ac37df3-6163-4072-8d3d-6deaeb9bbdba", resourceCulture);
            }
        }
        
        internal static string _5ac5cf8d_6189_49d8_ad94_ab3e5f8ac7f3 {
            get {
                return ResourceManager.GetString("5ac5cf8d-6189-49d8-ad94-ab3e5f8ac7f3", resourceCulture);
            }
        }
        
        internal static string _5acaca89_7db4_4777_b005_76fd1e4200ef {
            get {
                return ResourceManager.GetString("5acaca89-7db4-4777-b005-76fd1e4200ef", resourceCulture);
            }
        }
        
        internal static string _5aced6dc_3493_439a_a79a_f2c44aaa50dc {
            get {
                return ResourceManager.GetString("5aced6dc-3493-439a-a79a-f2c44aaa50dc", resourceCulture);
            }
        }
        
        internal static string _5adaed95_8c13_46de_ae1b_2c828381be01 {
            get {
                return ResourceManager.GetString("5adaed95-8c13-46de-ae1b-2c828381be01", resourceCulture);
            }
        }
        
        internal static string _5ae49583_9189_4c25_86c7_7f6fa0b1c439 {
            get {
                return ResourceManager.GetString("5ae49583-9189-4c25-86c7-7f6fa0b1c439", resourceCulture);
            }
        }
        
        internal static string _5af33f48_761e_4367_b159_fa7cfed72545 {
            get {
                return ResourceManager.GetString("5af33f48-761e-4367-b159-fa7cfed72545", resourceCulture);
            }
        }
        
        internal static string _5afcb5f3_7b12_4f41_848b_0eaf0a94555a {
            get {
                return ResourceManager.GetString("5afcb5f3-7b12-4f41-848b-0eaf0a94555a", resourceCulture);
            }
        }
        
        internal static string _5b0a0402_091d_4632_ad9c_ead15126d2a7 {
            get {
                return ResourceManager.GetString("5b0a0402-091d-4632-ad9c-ead15126d2a7", resourceCulture);
            }
        }
        
        internal static string _5b0d3ad0_9965_449b_9904_0d1aff3d7e0e {
            get {
                return ResourceManager.GetString("5b0d3ad0-9965-449b-9904-0d1aff3d7e0e", resourceCulture);
            }
        }
        
        internal static string _5b20eedf_fa3c_41bd_a281_50616d3f837d {
            get {
                return ResourceManager.GetString("5b20eedf-fa3c-41bd-a281-50616d3f837d", resourceCulture);
            }
        }
        
        internal static string _5b245195_1012_4a15_beee_e3fce96e7b7b {
            get {
                return ResourceManager.GetString("5b245195-1012-4a15-beee-e3fce96e7b7b", resourceCulture);
            }
        }
        
        internal static string _5b2feeaa_292b_467d_bd13_bc4ae4c7d171 {
            get {
                return ResourceManager.GetString("5b2feeaa-292b-467d-bd13-bc4ae4c7d171", resourceCulture);
            }
        }
        
        internal static string _5b32a7b1_c329_4209_8bef_c74a04b72b49 {
            get {
                return ResourceManager.GetString("5b32a7b1-c329-4209-8bef-c74a04b72b49", resourceCulture);
            }
        }
        
        internal static string _5b36c843_9c81_422d_b5d4_5019d0f09694 {
            get {
                return ResourceManager.GetString("5b36c843-9c81-422d-b5d4-5019d0f09694", resourceCulture);
            }
        }
        
        internal static string _5b3aaf19_5f08_440a_ab1b_0550d68956a7 {
            get {
                return ResourceManager.GetString("5b3aaf19-5f08-440a-ab1b-0550d68956a7", resourceCulture);
            }
        }
        
        internal static string _5b403217_cae2_42f0_b7de_809d94c9fcbc {
            get {
                return ResourceManager.GetString("5b403217-cae2-42f0-b7de-809d94c9fcbc", resourceCulture);
            }
        }
        
        internal static string _5b4b0919_adb9_4eca_8e11_94e9105dda52 {
            get {
                return ResourceManager.GetString("5b4b0919-adb9-4eca-8e11-94e9105dda52", resourceCulture);
            }
        }
        
        internal static string _5b4fc2be_812a_4823_886b_e63bc8791161 {
            get {
                return ResourceManager.GetString("5b4fc2be-812a-4823-886b-e63bc8791161", resourceCulture);
            }
        }
        
        internal static string _5b5ff0d6_37c7_45d7_8210_a2e759868942 {
            get {
                return ResourceManager.GetString("5b5ff0d6-37c7-45d7-8210-a2e759868942", resourceCulture);
            }
        }
        
        internal static string _5b70f6ee_71e0_4880_bfd5_3d2b5d171c23 {
            get {
                return ResourceManager.GetString("5b70f6ee-71e0-4880-bfd5-3d2b5d171c23", resourceCulture);
            }
        }
        
        internal static string _5b73adb2_5a4b_4075_b0a0_14b0f9558aef {
            get {
                return ResourceManager.GetString("5b73adb2-5a4b-4075-b0a0-14b0f9558aef", resourceCulture);
            }
        }
        
        internal static string _5b76d1be_729f_4237_93cb_f5308f87d43c {
            get {
                return ResourceManager.GetString("5b76d1be-729f-4237-93cb-f5308f87d43c", resourceCulture);
            }
        }
        
        internal static string _5b7c011a_1f3a_4002_819f_72bc23802538 {
            get {
                return ResourceManager.GetString("5b7c011a-1f3a-4002-819f-72bc23802538", resourceCulture);
            }
        }
        
        internal static string _5b81f819_f4ed_4a0b_ac49_70ec665d822a {
            get {
                return ResourceManager.GetString("5b81f819-f4ed-4a0b-ac49-70ec665d822a", resourceCulture);
            }
        }
        
        internal static string _5b883666_0de0_4ce8_af96_fd0c9086f544 {
            get {
                return ResourceManager.GetString("5b883666-0de0-4ce8-af96-fd0c9086f544", resourceCulture);
            }
        }
        
        internal static string _5bb0169b_a425_49f1_8381_3c7ecd0136d4 {
            get {
                return ResourceManager.GetString("5bb0169b-a425-49f1-8381-3c7ecd0136d4", resourceCulture);
            }
        }
        
        internal static string _5bb1a33a_6b89_462f_ae3a_fcb4a4bffce1 {
            get {
                return ResourceManager.GetString("5bb1a33a-6b89-462f-ae3a-fcb4a4bffce1", resourceCulture);
            }
        }
        
        internal static string _5bb8e75e_f21f_4af3_801d_3757ec13fbfd {
            get {
                return ResourceManager.GetString("5bb8e75e-f21f-4af3-801d-3757ec13fbfd", resourceCulture);
            }
        }
        
        internal static string _5bc0960e_594d_4a3b_b92b_f33799cef3d6 {
            get {
                return ResourceManager.GetString("5bc0960e-594d-4a3b-b92b-f33799cef3d6", resourceCulture);
            }
        }
        
        internal static string _5bc09c6d_2b32_4c94_933b_9fa248ec4982 {
            get {
                return ResourceManager.GetString("5bc09c6d-2b32-4c94-933b-9fa248ec4982", resourceCulture);
            }
        }
        
        internal static string _5bf7e2dc_cbdc_4dc0_aecf_c49c82ba9226 {
            get {
                return ResourceManager.GetString("5bf7e2dc-cbdc-4dc0-aecf-c49c82ba9226", resourceCulture);
            }
        }
        
        internal static string _5bff6fc1_ca55_4c68_b099_2325801e1d5e {
            get {
                return ResourceManager.GetString("5bff6fc1-ca55-4c68-b099-2325801e1d5e", resourceCulture);
            }
        }
        
        internal static string _5bff8fe3_041d_4a90_97dd_797b7ef772b0 {
            get {
                return ResourceManager.GetString("5bff8fe3-041d-4a90-97dd-797b7ef772b0", resourceCulture);
            }
        }
        
        internal static string _5bfff9b6_34df_4de2_8091_50bd9d2fcbee {
            get {
                return ResourceManager.GetString("5bfff9b6-34df-4de2-8091-50bd9d2fcbee", resourceCulture);
            }
        }
    }
}
