namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string c69fc127_1831_4479_a965_74d0ffc6d1c5 {
            get {
                return ResourceManager.GetString("c69fc127-1831-4479-a965-74d0ffc6d1c5", resourceCulture);
            }
        }

        internal static string c6a7f485_c887_4526_8fcc_541766e000c0 {
            get {
                return ResourceManager.GetString("c6a7f485-c887-4526-8fcc-541766e000c0", resourceCulture);
            }
        }

        internal static string c6a8798e_dde0_4330_98d8_cd60b0285839 {
            get {
                return ResourceManager.GetString("c6a8798e-dde0-4330-98d8-cd60b0285839", resourceCulture);
            }
        }

        internal static string c6b30f84_623a_4ae5_8775_5bd031bc4146 {
            get {
                return ResourceManager.GetString("c6b30f84-623a-4ae5-8775-5bd031bc4146", resourceCulture);
            }
        }

        internal static string c6b31b00_f57b_41ef_be78_86f5ab11a848 {
            get {
                return ResourceManager.GetString("c6b31b00-f57b-41ef-be78-86f5ab11a848", resourceCulture);
            }
        }

        internal static string c6b7d703_46f2_4497_bc80_1a188a9e8218 {
            get {
                return ResourceManager.GetString("c6b7d703-46f2-4497-bc80-1a188a9e8218", resourceCulture);
            }
        }

        internal static string c6bb77f7_ae49_47d2_96d8_b68c2467be93 {
            get {
                return ResourceManager.GetString("c6bb77f7-ae49-47d2-96d8-b68c2467be93", resourceCulture);
            }
        }

        internal static string c6bfdd89_f2ed_43f4_b7ae_b6e4e0e448d3 {
            get {
                return ResourceManager.GetString("c6bfdd89-f2ed-43f4-b7ae-b6e4e0e448d3", resourceCulture);
            }
        }

        internal static string c6c21f80_331f_4b57_9839_0cd1e084ae55 {
            get {
                return ResourceManager.GetString("c6c21f80-331f-4b57-9839-0cd1e084ae55", resourceCulture);
            }
        }

        internal static string c6c23157_5ad8_4d38_b040_7be590a81974 {
            get {
                return ResourceManager.GetString("c6c23157-5ad8-4d38-b040-7be590a81974", resourceCulture);
            }
        }

        internal static string c6c62a84_1b22_45fe_87fe_22db46d36f9c {
            get {
                return ResourceManager.GetString("c6c62a84-1b22-45fe-87fe-22db46d36f9c", resourceCulture);
            }
        }

        internal static string c6c7d839_9050_4e31_8ac3_4de532cdfcac {
            get {
                return ResourceManager.GetString("c6c7d839-9050-4e31-8ac3-4de532cdfcac", resourceCulture);
            }
        }

        internal static string c6c9e146_1041_4e38_aeda_6bced9024f74 {
            get {
                return ResourceManager.GetString("c6c9e146-1041-4e38-aeda-6bced9024f74", resourceCulture);
            }
        }

        internal static string c6d37df2_6f24_4f07_aa75_f04cb82381f1 {
            get {
                return ResourceManager.GetString("c6d37df2-6f24-4f07-aa75-f04cb82381f1", resourceCulture);
            }
        }

        internal static string c6d75005_28d3_4bdc_9386_9a3979142ebb {
            get {
                return ResourceManager.GetString("c6d75005-28d3-4bdc-9386-9a3979142ebb", resourceCulture);
            }
        }

        internal static string c6d824fa_8871_499e_9b60_8dcc01fe27c6 {
            get {
                return ResourceManager.GetString("c6d824fa-8871-499e-9b60-8dcc01fe27c6", resourceCulture);
            }
        }

        internal static string c6d8a390_06fb_4079_be69_0051e8b4b403 {
            get {
                return ResourceManager.GetString("c6d8a390-06fb-4079-be69-0051e8b4b403", resourceCulture);
            }
        }

        internal static string c6d8ea2c_71c3_45eb_bbad_9269ca627d73 {
            get {
                return ResourceManager.GetString("c6d8ea2c-71c3-45eb-bbad-9269ca627d73", resourceCulture);
            }
        }

        internal static string c6e3ff16_bc1e_4565_9ceb_828e19e0c440 {
            get {
                return ResourceManager.GetString("c6e3ff16-bc1e-4565-9ceb-828e19e0c440", resourceCulture);
            }
        }

        internal static string c6eb6315_8af3_4004_89a0_1fd11e693382 {
            get {
                return ResourceManager.GetString("c6eb6315-8af3-4004-89a0-1fd11e693382", resourceCulture);
            }
        }

        internal static string c6ee10d8_43fd_47a6_97c9_6deb65aa4abb {
            get {
                return ResourceManager.GetString("c6ee10d8-43fd-47a6-97c9-6deb65aa4abb", resourceCulture);
            }
        }

        internal static string c6f23789_ae28_4143_8060_237a574f3775 {
            get {
                return ResourceManager.GetString("c6f23789-ae28-4143-8060-237a574f3775", resourceCulture);
            }
        }

        internal static string c6f7f32c_a23b_46b4_b9cd_85131fe5a5e8 {
            get {
                return ResourceManager.GetString("c6f7f32c-a23b-46b4-b9cd-85131fe5a5e8", resourceCulture);
            }
        }

        internal static string c6fa8e72_f881_4181_944d_29d56e41375a {
            get {
                return ResourceManager.GetString("c6fa8e72-f881-4181-944d-29d56e41375a", resourceCulture);
            }
        }

        internal static string c7026838_3725_4824_9521_f417ea2fc42e {
            get {
                return ResourceManager.GetString("c7026838-3725-4824-9521-f417ea2fc42e", resourceCulture);
            }
        }

        internal static string c70d3de8_9f45_4c42_99d2_c4d874aa5ea4 {
            get {
                return ResourceManager.GetString("c70d3de8-9f45-4c42-99d2-c4d874aa5ea4", resourceCulture);
            }
        }

        internal static string c715a927_f02a_46d9_bfaa_13dcc11ec2a2 {
            get {
                return ResourceManager.GetString("c715a927-f02a-46d9-bfaa-13dcc11ec2a2", resourceCulture);
            }
        }

        internal static string c71b93c6_3b5d_463a_b8be_66d76556b296 {
            get {
                return ResourceManager.GetString("c71b93c6-3b5d-463a-b8be-66d76556b296", resourceCulture);
            }
        }

        internal static string c71c661c_6f0c_4b48_9116_f284340bb2ff {
            get {
                return ResourceManager.GetString("c71c661c-6f0c-4b48-9116-f284340bb2ff", resourceCulture);
            }
        }

        internal static string c71f1e96_42e9_49b2_8843_59598314d7ee {
            get {
                return ResourceManager.GetString("c71f1e96-42e9-49b2-8843-59598314d7ee", resourceCulture);
            }
        }

        internal static string c71f59cf_d881_4f68_9e90_f3d4fde14674 {
            get {
                return ResourceManager.GetString("c71f59cf-d881-4f68-9e90-f3d4fde14674", resourceCulture);
            }
        }

        internal static string c71fc878_05d3_4c56_b619_7ab49bacaa5b {
            get {
                return ResourceManager.GetString("c71fc878-05d3-4c56-b619-7ab49bacaa5b", resourceCulture);
            }
        }

        internal static string c728847b_76ad_4374_882d_582444c3b637 {
            get {
                return ResourceManager.GetString("c728847b-76ad-4374-882d-582444c3b637", resourceCulture);
            }
        }

        internal static string c7290914_0c88_4c3e_bfc9_6d2be9074406 {
            get {
                return ResourceManager.GetString("c7290914-0c88-4c3e-bfc9-6d2be9074406", resourceCulture);
            }
        }

        internal static string c7357031_e18b_4545_bbab_a8bae1b1dd71 {
            get {
                return ResourceManager.GetString("c7357031-e18b-4545-bbab-a8bae1b1dd71", resourceCulture);
            }
        }

        internal static string c737d6cb_20ae_4b79_9a15_cd2696253595 {
            get {
                return ResourceManager.GetString("c737d6cb-20ae-4b79-9a15-cd2696253595", resourceCulture);
            }
        }

        internal static string c73c0efe_a093_41b2_8a79_3607d50726ed {
            get {
                return ResourceManager.GetString("c73c0efe-a093-41b2-8a79-3607d50726ed", resourceCulture);
            }
        }

        internal static string c7704d2b_6278_4d25_9ea3_be84fceedbd8 {
            get {
                return ResourceManager.GetString("c7704d2b-6278-4d25-9ea3-be84fceedbd8", resourceCulture);
            }
        }

        internal static string c7730bd7_6503_4b46_9d5b_1c89567dfd5f {
            get {
                return ResourceManager.GetString("c7730bd7-6503-4b46-9d5b-1c89567dfd5f", resourceCulture);
            }
        }

        internal static string c7796f75_8dee_4d76_9ff5_553fdaa4b247 {
            get {
                return ResourceManager.GetString("c7796f75-8dee-4d76-9ff5-553fdaa4b247", resourceCulture);
            }
        }

        internal static string c77a8b5e_c450_45db_a003_9236f2faff1a {
            get {
                return ResourceManager.GetString("c77a8b5e-c450-45db-a003-9236f2faff1a", resourceCulture);
            }
        }

        internal static string c77c8677_391f_4247_a251_9a5267f01db7 {
            get {
                return ResourceManager.GetString("c77c8677-391f-4247-a251-9a5267f01db7", resourceCulture);
            }
        }

        internal static string c77ddad7_0d87_427e_bef4_0af1e90ba2f2 {
            get {
                return ResourceManager.GetString("c77ddad7-0d87-427e-bef4-0af1e90ba2f2", resourceCulture);
            }
        }

        internal static string c79839fa_fa25_49ca_bce7_9f908d7c9adb {
            get {
                return ResourceManager.GetString("c79839fa-fa25-49ca-bce7-9f908d7c9adb", resourceCulture);
            }
        }

        internal static string c79c5bde_88be_4397_a271_49a549b725d5 {
            get {
                return ResourceManager.GetString("c79c5bde-88be-4397-a271-49a549b725d5", resourceCulture);
            }
        }

        internal static string c7a586f5_0cc6_4104_8c74_8769505afbf0 {
            get {
                return ResourceManager.GetString("c7a586f5-0cc6-4104-8c74-8769505afbf0", resourceCulture);
            }
        }

        internal static string c7a69050_e650_486b_9ef8_39f5a5ed24fe {
            get {
                return ResourceManager.GetString("c7a69050-e650-486b-9ef8-39f5a5ed24fe", resourceCulture);
            }
        }

        internal static string c7a7e47c_bf7b_4cfc_a06b_b061053ee697 {
            get {
                return ResourceManager.GetString("c7a7e47c-bf7b-4cfc-a06b-b061053ee697", resourceCulture);
            }
        }

        internal static string c7aa071b_650a_4ea1_a285_d56efe58c5d0 {
            get {
                return ResourceManager.GetString("c7aa071b-650a-4ea1-a285-d56efe58c5d0", resourceCulture);
            }
        }

        internal static string c7aef8a9_1259_4232_ba19_505bbf516e47 {
            get {
                return ResourceManager.GetString("c7aef8a9-1259-4232-ba19-505bbf516e47", resourceCulture);
            }
        }

        internal static string c7af75c9_af74_4ddf_8f5c_12bb62efbed8 {
            get {
                return ResourceManager.GetString("c7af75c9-af74-4ddf-8f5c-12bb62efbed8", resourceCulture);
            }
        }

        internal static string c7c0f9ce_337c_4ee1_8572_4a051f39e2f9 {
            get {
                return ResourceManager.GetString("c7c0f9ce-337c-4ee1-8572-4a051f39e2f9", resourceCulture);
            }
        }

        internal static string c7c5baef_1a6b_43d8_b6ba_7471e1c3d677 {
            get {
                return ResourceManager.GetString("c7c5baef-1a6b-43d8-b6ba-7471e1c3d677", resourceCulture);
            }
        }

        internal static string c7cdf6a7_bbc9_48d1_a789_3ed0d00cecdf {
            get {
                return ResourceManager.GetString("c7cdf6a7-bbc9-48d1-a789-3ed0d00cecdf", resourceCulture);
            }
        }

        internal static string c7ce574c_fbc8_4f61_8c2e_ecf09cd0f0cf {
            get {
                return ResourceManager.GetString("c7ce574c-fbc8-4f61-8c2e-ecf09cd0f0cf", resourceCulture);
            }
        }

        internal static string c7ddae53_9b83_4f23_bb3b_9fd8c7eec455 {
            get {
                return ResourceManager.GetString("c7ddae53-9b83-4f23-bb3b-9fd8c7eec455", resourceCulture);
            }
        }

        internal static string c7df4a03_941d_4015_9bbf_c08d09cae98b {
            get {
                return ResourceManager.GetString("c7df4a03-941d-4015-9bbf-c08d09cae98b", resourceCulture);
            }
        }

        internal static string c7e2ef59_2492_4137_b537_de42d76d76da {
            get {
                return ResourceManager.GetString("c7e2ef59-2492-4137-b537-de42d76d76da", resourceCulture);
            }
        }

        internal static string c7e807bd_289b_4980_abf1_075d15207abc {
            get {
                return ResourceManager.GetString("c7e807bd-289b-4980-abf1-075d15207abc", resourceCulture);
            }
        }

        internal static string c7f4a1f0_3cd4_47f6_a532_3c1ce4da6201 {
            get {
                return ResourceManager.GetString("c7f4a1f0-3cd4-47f6-a532-3c1ce4da6201", resourceCulture);
            }
        }

        internal static string c8038e00_e686_4b0f_bad2_5603efc37ebf {
            get {
                return ResourceManager.GetString("c8038e00-e686-4b0f-bad2-5603efc37ebf", resourceCulture);
            }
        }

        internal static string c803d7e9_39a6_4830_b976_33af850a0116 {
            get {
                return ResourceManager.GetString("c803d7e9-39a6-4830-b976-33af850a0116", resourceCulture);
            }
        }

        internal static string c80d5ded_7f5d_4685_808e_aad30789f11e {
            get {
                return ResourceManager.GetString("c80d5ded-7f5d-4685-808e-aad30789f11e", resourceCulture);
            }
        }

        internal static string c819386f_7f7a_402d_813b_b0a712f7c566 {
            get {
                return ResourceManager.GetString("c819386f-7f7a-402d-813b-b0a712f7c566", resourceCulture);
            }
        }

        internal static string c81a20b4_1ca5_412f_8ffc_0505a0b3155a {
            get {
                return ResourceManager.GetString("c81a20b4-1ca5-412f-8ffc-0505a0b3155a", resourceCulture);
            }
        }

        internal static string c81afcb0_0624_4084_9be9_f044270212e5 {
            get {
                return ResourceManager.GetString("c81afcb0-0624-4084-9be9-f044270212e5", resourceCulture);
            }
        }

        internal static string c81bc86e_895a_4811_ab0f_4724921a8995 {
            get {
                return ResourceManager.GetString("c81bc86e-895a-4811-ab0f-4724921a8995", resourceCulture);
            }
        }

        internal static string c81c972a_a9c6_48b2_bba6_e639f7ba76f8 {
            get {
                return ResourceManager.GetString("c81c972a-a9c6-48b2-bba6-e639f7ba76f8", resourceCulture);
            }
        }

        internal static string c822eddd_a130_443a_9a59_2d932d566cf5 {
            get {
                return ResourceManager.GetString("c822eddd-a130-443a-9a59-2d932d566cf5", resourceCulture);
            }
        }

        internal static string c825fc1d_f71a_4921_b641_9232d3a3a637 {
            get {
                return ResourceManager.GetString("c825fc1d-f71a-4921-b641-9232d3a3a637", resourceCulture);
            }
        }

        internal static string c8330b7b_818e_43fd_a17c_bffe6edcbd9c {
            get {
                return ResourceManager.GetString("c8330b7b-818e-43fd-a17c-bffe6edcbd9c", resourceCulture);
            }
        }

        internal static string c84060af_80ee_4bd2_9e35_457aadf658c3 {
            get {
                return ResourceManager.GetString("c84060af-80ee-4bd2-9e35-457aadf658c3", resourceCulture);
            }
        }

        internal static string c8413b83_9818_4174_a26d_a98bdbd1f15f {
            get {
                return ResourceManager.GetString("c8413b83-9818-4174-a26d-a98bdbd1f15f", resourceCulture);
            }
        }

        internal static string c842ca1c_aeee_49bf_8b4d_4a048ab90796 {
            get {
                return ResourceManager.GetString("c842ca1c-aeee-49bf-8b4d-4a048ab90796", resourceCulture);
            }
        }

        internal static string c843e19e_cb95_4209_b4c7_3eed8d2b8dcb {
            get {
                return ResourceManager.GetString("c843e19e-cb95-4209-b4c7-3eed8d2b8dcb", resourceCulture);
            }
        }

        internal static string c848c11c_c575_430b_9c09_f460b53b1398 {
            get {
                return ResourceManager.GetString("c848c11c-c575-430b-9c09-f460b53b1398", resourceCulture);
            }
        }

        internal static string c84b1226_2577_4fdf_a6d7_94cf8e2036c6 {
            get {
                return ResourceManager.GetString("c84b1226-2577-4fdf-a6d7-94cf8e2036c6", resourceCulture);
            }
        }

        internal static string c855bec2_2a4a_4db1_8484_bef933ea7784 {
            get {
                return ResourceManager.GetString("c855bec2-2a4a-4db1-8484-bef933ea7784", resourceCulture);
            }
        }

        internal static string c8583347_2016_4cea_93f9_294363eb6fc1 {
            get {
                return ResourceManager.GetString("c8583347-2016-4cea-93f9-294363eb6fc1", resourceCulture);
            }
        }

        internal static string c85a10c6_6102_42eb_a6c4_9b2b9d0af8ae {
            get {
                return ResourceManager.GetString("c85a10c6-6102-42eb-a6c4-9b2b9d0af8ae", resourceCulture);
            }
        }

        internal static string c85e9fad_a9ee_4eaf_b281_0499119f84b1 {
            get {
                return ResourceManager.GetString("c85e9fad-a9ee-4eaf-b281-0499119f84b1", resourceCulture);
            }
        }

        internal static string c8602801_4fce_4f6a_8710_f67dfd5b87c1 {
            get {
                return ResourceManager.GetString("c8602801-4fce-4f6a-8710-f67dfd5b87c1", resourceCulture);
            }
        }

        internal static string c865066c_d503_4347_979d_5aa65b7ab831 {
            get {
                return ResourceManager.GetString("c865066c-d503-4347-979d-5aa65b7ab831", resourceCulture);
            }
        }

        internal static string c8688a99_8c6f_4655_887e_2d682d7625fe {
            get {
                return ResourceManager.GetString("c8688a99-8c6f-4655-887e-2d682d7625fe", resourceCulture);
            }
        }

        internal static string c883a337_8b5b_4fa2_9af4_b80467f328b0 {
            get {
                return ResourceManager.GetString("c883a337-8b5b-4fa2-9af4-b80467f328b0", resourceCulture);
            }
        }

        internal static string c8857dec_6761_483d_81b8_8f0096f350d9 {
            get {
                return ResourceManager.GetString("c8857dec-6761-483d-81b8-8f0096f350d9", resourceCulture);
            }
        }

        internal static string c885a50b_818b_4cd2_8514_15dd9c8e5946 {
            get {
                return ResourceManager.GetString("c885a50b-818b-4cd2-8514-15dd9c8e5946", resourceCulture);
            }
        }

        internal static string c88ab854_6cbc_4ebd_a1a8_e45f3a93869e {
            get {
                return ResourceManager.GetString("c88ab854-6cbc-4ebd-a1a8-e45f3a93869e", resourceCulture);
            }
        }

        internal static string c891ec07_74a0_4057_b683_7360047628c9 {
            get {
                return ResourceManager.GetString("c891ec07-74a0-4057-b683-7360047628c9", resourceCulture);
            }
        }

        internal static string c8924a7a_b432_4817_b15b_8a4302b154e7 {
            get {
                return ResourceManager.GetString("c8924a7a-b432-4817-b15b-8a4302b154e7", resourceCulture);
            }
        }

        internal static string c8977d7a_a848_408b_94bf_1499c6aeeb24 {
            get {
                return ResourceManager.GetString("c8977d7a-a848-408b-94bf-1499c6aeeb24", resourceCulture);
            }
        }

        internal static string c89c05d3_6ef9_4ea4_8e07_4b393df20efb {
            get {
                return ResourceManager.GetString("c89c05d3-6ef9-4ea4-8e07-4b393df20efb", resourceCulture);
            }
        }

        internal static string c8aeb4a1_ceb7_4b7b_ba66_baa2e31626d3 {
            get {
                return ResourceManager.GetString("c8aeb4a1-ceb7-4b7b-ba66-baa2e31626d3", resourceCulture);
            }
        }

        internal static string c8b69700_2149_4b4e_8525_dd3ebc6f7f39 {
            get {
                return ResourceManager.GetString("c8b69700-2149-4b4e-8525-dd3ebc6f7f39", resourceCulture);
            }
        }

        internal static string c8bd59a5_3446_428a_8c89_a91e6ed9bf7c {
            get {
                return ResourceManager.GetString("c8bd59a5-3446-428a-8c89-a91e6ed9bf7c", resourceCulture);
            }
        }

        internal static string c8be2bbf_5a54_4a41_9df2_e61bb99db0b5 {
            get {
                return ResourceManager.GetString("c8be2bbf-5a54-4a41-9df2-e61bb99db0b5", resourceCulture);
            }
        }

        internal static string c8c38597_7c09_41d8_8177_a365dba300c0 {
            get {
                return ResourceManager.GetString("c8c38597-7c09-41d8-8177-a365dba300c0", resourceCulture);
            }
        }

        internal static string c8c503fb_7027_49d4_b01a_c31a68ec4263 {
            get {
                return ResourceManager.GetString("c8c503fb-7027-49d4-b01a-c31a68ec4263", resourceCulture);
            }
        }

        internal static string c8c7c706_ea9b_4a3b_8edb_d11e1d5d0e92 {
            get {
                return ResourceManager.GetString("c8c7c706-ea9b-4a3b-8edb-d11e1d5d0e92", resourceCulture);
            }
        }

        internal static string c8cc9480_d852_4516_97ad_7d0a3b9d7b70 {
            get {
                return ResourceManager.GetString("c8cc9480-d852-4516-97ad-7d0a3b9d7b70", resourceCulture);
            }
        }

        internal static string c8dc3688_7e6a_4952_be4e_8656ccf70bf9 {
            get {
                return ResourceManager.GetString("c8dc3688-7e6a-4952-be4e-8656ccf70bf9", resourceCulture);
            }
        }

        internal static string c8dde6f1_def8_4da6_b4a4_7a5885600cb8 {
            get {
                return ResourceManager.GetString("c8dde6f1-def8-4da6-b4a4-7a5885600cb8", resourceCulture);
            }
        }

        internal static string c8de287b_1ac8_4851_8876_77d93e9eff81 {
            get {
                return ResourceManager.GetString("c8de287b-1ac8-4851-8876-77d93e9eff81", resourceCulture);
            }
        }

        internal static string c8de6a5b_715a_4d9a_84fe_603f48f15607 {
            get {
                return ResourceManager.GetString("c8de6a5b-715a-4d9a-84fe-603f48f15607", resourceCulture);
            }
        }

        internal static string c8e0a2ae_5f98_4556_bbeb_5c260826a202 {
            get {
                return ResourceManager.GetString("c8e0a2ae-5f98-4556-bbeb-5c260826a202", resourceCulture);
            }
        }

        internal static string c8e152fb_6193_4473_a4b4_73df1b0fb328 {
            get {
                return ResourceManager.GetString("c8e152fb-6193-4473-a4b4-73df1b0fb328", resourceCulture);
            }
        }

        internal static string c8e7555c_d3f9_4c14_ae5d_a98e7637b7ba {
            get {
                return ResourceManager.GetString("c8e7555c-d3f9-4c14-ae5d-a98e7637b7ba", resourceCulture);
            }
        }

        internal static string c8efcc18_4d84_4163_aff1_b16811e2f582 {
            get {
                return ResourceManager.GetString("c8efcc18-4d84-4163-aff1-b16811e2f582", resourceCulture);
            }
        }

        internal static string c8f64432_d72b_4c9a_a5c2_a401f14bd528 {
            get {
                return ResourceManager.GetString("c8f64432-d72b-4c9a-a5c2-a401f14bd528", resourceCulture);
            }
        }

        internal static string c8f997fb_3c34_4a21_85b1_85bdeeafbec0 {
            get {
                return ResourceManager.GetString("c8f997fb-3c34-4a21-85b1-85bdeeafbec0", resourceCulture);
            }
        }

        internal static string c8fc47e5_965f_4fc1_b55e_07f8e7f69011 {
            get {
                return ResourceManager.GetString("c8fc47e5-965f-4fc1-b55e-07f8e7f69011", resourceCulture);
            }
        }

        internal static string c9002686_d0e4_4597_8312_038739b5ee5d {
            get {
                return ResourceManager.GetString("c9002686-d0e4-4597-8312-038739b5ee5d", resourceCulture);
            }
        }

        internal static string c908de65_e704_4711_ab68_e3538fabb307 {
            get {
                return ResourceManager.GetString("c908de65-e704-4711-ab68-e3538fabb307", resourceCulture);
            }
        }

        internal static string c921995d_d27f_4367_866a_468677199651 {
            get {
                return ResourceManager.GetString("c921995d-d27f-4367-866a-468677199651", resourceCulture);
            }
        }

        internal static string c925a1fd_d810_4d86_900b_809c4fe189d3 {
            get {
                return ResourceManager.GetString("c925a1fd-d810-4d86-900b-809c4fe189d3", resourceCulture);
            }
        }

        internal static string c95345ac_dfa0_4cf6_801d_7142308d7388 {
            get {
                return ResourceManager.GetString("c95345ac-dfa0-4cf6-801d-7142308d7388", resourceCulture);
            }
        }

        internal static string c9538228_63b6_4ecf_b394_1135c1804967 {
            get {
                return ResourceManager.GetString("c9538228-63b6-4ecf-b394-1135c1804967", resourceCulture);
            }
        }

        internal static string c9586b02_da61_41f8_9cf7_20bb34701cfa {
            get {
                return ResourceManager.GetString("c9586b02-da61-41f8-9cf7-20bb34701cfa", resourceCulture);
            }
        }

        internal static string c95f13a8_821d_41c3_9929_65823bae13e8 {
            get {
                return ResourceManager.GetString("c95f13a8-821d-41c3-9929-65823bae13e8", resourceCulture);
            }
        }

        internal static string c9651543_e50b_4ef5_8f96_ffe559540cc4 {
            get {
                return ResourceManager.GetString("c9651543-e50b-4ef5-8f96-ffe559540cc4", resourceCulture);
            }
        }

        internal static string c9662e45_8014_4ce8_9299_98b688415b4d {
            get {
                return ResourceManager.GetString("c9662e45-8014-4ce8-9299-98b688415b4d", resourceCulture);
            }
        }

        internal static string c96860a3_8190_4ceb_a98e_94ba2d55668b {
            get {
                return ResourceManager.GetString("c96860a3-8190-4ceb-a98e-94ba2d55668b", resourceCulture);
            }
        }

        internal static string c96e726d_0c49_4554_96f7_9522c81c3453 {
            get {
                return ResourceManager.GetString("c96e726d-0c49-4554-96f7-9522c81c3453", resourceCulture);
            }
        }

        internal static string c97453bf_6d4e_40b9_a969_b35e1faa99cb {
            get {
                return ResourceManager.GetString("c97453bf-6d4e-40b9-a969-b35e1faa99cb", resourceCulture);
            }
        }

        internal static string c97d6b1e_457f_4113_8482_b0974deccf56 {
            get {
                return ResourceManager.GetString("c97d6b1e-457f-4113-8482-b0974deccf56", resourceCulture);
            }
        }

        internal static string c99311e3_09cc_4e3c_827f_ab2e76e5c875 {
            get {
                return ResourceManager.GetString("c99311e3-09cc-4e3c-827f-ab2e76e5c875", resourceCulture);
            }
        }

        internal static string c99340b0_83d6_4555_9a61_ae60462e9414 {
            get {
                return ResourceManager.GetString("c99340b0-83d6-4555-9a61-ae60462e9414", resourceCulture);
            }
        }

        internal static string c994ccba_8f7e_4cb0_9f68_2e2649bc5f07 {
            get {
                return ResourceManager.GetString("c994ccba-8f7e-4cb0-9f68-2e2649bc5f07", resourceCulture);
            }
        }

        internal static string c99ab2b9_a68e_4c65_b637_0d5a04a58207 {
            get {
                return ResourceManager.GetString("c99ab2b9-a68e-4c65-b637-0d5a04a58207", resourceCulture);
            }
        }

        internal static string c99cc2ff_a171_4f34_b51e_2cbe0f71304f {
            get {
                return ResourceManager.GetString("c99cc2ff-a171-4f34-b51e-2cbe0f71304f", resourceCulture);
            }
        }

        internal static string c99fcc9c_478d_429d_a0d6_9cb592894c3d {
            get {
                return ResourceManager.GetString("c99fcc9c-478d-429d-a0d6-9cb592894c3d", resourceCulture);
            }
        }

        internal static string c9a5560a_125c_4a76_a133_d8db682cdcc9 {
            get {
                return ResourceManager.GetString("c9a5560a-125c-4a76-a133-d8db682cdcc9", resourceCulture);
            }
        }

        internal static string c9b9bb1d_a10c_4679_9fba_8e843bc18c6b {
            get {
                return ResourceManager.GetString("c9b9bb1d-a10c-4679-9fba-8e843bc18c6b", resourceCulture);
            }
        }

        internal static string c9bbfd3a_4df5_44fa_9c84_81b60f9771ff {
            get {
                return ResourceManager.GetString("c9bbfd3a-4df5-44fa-9c84-81b60f9771ff", resourceCulture);
            }
        }

        internal static string c9d58906_938d_4ecb_a35c_ce8926530b6f {
            get {
                return ResourceManager.GetString("c9d58906-938d-4ecb-a35c-ce8926530b6f", resourceCulture);
            }
        }

        internal static string c9de14a1_461a_4bb4_84b8_9449792ed2ff {
            get {
                return ResourceManager.GetString("c9de14a1-461a-4bb4-84b8-9449792ed2ff", resourceCulture);
            }
        }

        internal static string c9ded799_7ad2_44a2_94c8_f59e6a9d65c2 {
            get {
                return ResourceManager.GetString("c9ded799-7ad2-44a2-94c8-f59e6a9d65c2", resourceCulture);
            }
        }

        internal static string c9ecff1e_1463_4262_ac65_6c5ba4e7b079 {
            get {
                return ResourceManager.GetString("c9ecff1e-1463-4262-ac65-6c5ba4e7b079", resourceCulture);
            }
        }

        internal static string c9ee7dc6_2eb5_4591_a157_e50097b60492 {
            get {
                return ResourceManager.GetString("c9ee7dc6-2eb5-4591-a157-e50097b60492", resourceCulture);
            }
        }

        internal static string c9f4c4a9_7af1_403f_8e8b_4495fcef2b28 {
            get {
                return ResourceManager.GetString("c9f4c4a9-7af1-403f-8e8b-4495fcef2b28", resourceCulture);
            }
        }

        internal static string c9f5216c_6740_4f87_a846_76e11fa600b5 {
            get {
                return ResourceManager.GetString("c9f5216c-6740-4f87-a846-76e11fa600b5", resourceCulture);
            }
        }

        internal static string ca051a02_d46f_47a0_914c_b8d7aefce0fd {
            get {
                return ResourceManager.GetString("ca051a02-d46f-47a0-914c-b8d7aefce0fd", resourceCulture);
            }
        }
    }
}
