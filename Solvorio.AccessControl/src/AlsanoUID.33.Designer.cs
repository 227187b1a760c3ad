namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _83c67d60_a201_4377_be86_1da28eec723f {
            get {
                return ResourceManager.GetString("83c67d60-a201-4377-be86-1da28eec723f", resourceCulture);
            }
        }
        
        internal static string _83d24162_3312_4dd9_b384_3fea02afb8d6 {
            get {
                return ResourceManager.GetString("83d24162-3312-4dd9-b384-3fea02afb8d6", resourceCulture);
            }
        }
        
        internal static string _83d378ad_78ce_4a6a_a8f9_3f47e2b0ee23 {
            get {
                return ResourceManager.GetString("83d378ad-78ce-4a6a-a8f9-3f47e2b0ee23", resourceCulture);
            }
        }
        
        internal static string _83d55b11_2737_46d2_941b_758e4eed168e {
            get {
                return ResourceManager.GetString("83d55b11-2737-46d2-941b-758e4eed168e", resourceCulture);
            }
        }
        
        internal static string _83da3afd_487a_4836_9a5f_c0c544695b1f {
            get {
                return ResourceManager.GetString("83da3afd-487a-4836-9a5f-c0c544695b1f", resourceCulture);
            }
        }
        
        internal static string _83e4a7f8_bf1f_47b3_ae42_c8871f07b08c {
            get {
                return ResourceManager.GetString("83e4a7f8-bf1f-47b3-ae42-c8871f07b08c", resourceCulture);
            }
        }
        
        internal static string _83e88cd3_32d6_42c8_889c_122a8cba1b80 {
            get {
                return ResourceManager.GetString("83e88cd3-32d6-42c8-889c-122a8cba1b80", resourceCulture);
            }
        }
        
        internal static string _83e91e3e_a757_4100_861f_7518594bebe4 {
            get {
                return ResourceManager.GetString("83e91e3e-a757-4100-861f-7518594bebe4", resourceCulture);
            }
        }
        
        internal static string _83ebc685_0e13_4806_b7d8_6ec398ec6863 {
            get {
                return ResourceManager.GetString("83ebc685-0e13-4806-b7d8-6ec398ec6863", resourceCulture);
            }
        }
        
        internal static string _84020073_4340_4b8f_bffa_0d0054540d44 {
            get {
                return ResourceManager.GetString("84020073-4340-4b8f-bffa-0d0054540d44", resourceCulture);
            }
        }
        
        internal static string _8406b2d5_9b64_4abc_8ce3_01af6e9c52b9 {
            get {
                return ResourceManager.GetString("8406b2d5-9b64-4abc-8ce3-01af6e9c52b9", resourceCulture);
            }
        }
        
        internal static string _840f977f_f5b6_4b55_95fa_8b54000efcc7 {
            get {
                return ResourceManager.GetString("840f977f-f5b6-4b55-95fa-8b54000efcc7", resourceCulture);
            }
        }
        
        internal static string _84124b13_e32a_4bb0_a635_147f37815e9b {
            get {
                return ResourceManager.GetString("84124b13-e32a-4bb0-a635-147f37815e9b", resourceCulture);
            }
        }
        
        internal static string _84141f6c_c4bb_4b23_ba8e_bdfe27408e17 {
            get {
                return ResourceManager.GetString("84141f6c-c4bb-4b23-ba8e-bdfe27408e17", resourceCulture);
            }
        }
        
        internal static string _841531ba_8998_400e_ac47_38521bb1556a {
            get {
                return ResourceManager.GetString("841531ba-8998-400e-ac47-38521bb1556a", resourceCulture);
            }
        }
        
        internal static string _84169424_e79a_4c5f_83a6_d0c0589ef453 {
            get {
                return ResourceManager.GetString("84169424-e79a-4c5f-83a6-d0c0589ef453", resourceCulture);
            }
        }
        
        internal static string _8417c8a2_c338_4896_88c0_fb2d7fe208f8 {
            get {
                return ResourceManager.GetString("8417c8a2-c338-4896-88c0-fb2d7fe208f8", resourceCulture);
            }
        }
        
        internal static string _841be2b3_eb12_4ec6_883f_e400182a59e7 {
            get {
                return ResourceManager.GetString("841be2b3-eb12-4ec6-883f-e400182a59e7", resourceCulture);
            }
        }
        
        internal static string _841caad7_b2e1_4379_bab0_deb94b53d40c {
            get {
                return ResourceManager.GetString("841caad7-b2e1-4379-bab0-deb94b53d40c", resourceCulture);
            }
        }
        
        internal static string _841db200_e950_4d51_866b_adf8509f9a51 {
            get {
                return ResourceManager.GetString("841db200-e950-4d51-866b-adf8509f9a51", resourceCulture);
            }
        }
        
        internal static string _8420d020_0102_4148_899b_2562bf0d585d {
            get {
                return ResourceManager.GetString("8420d020-0102-4148-899b-2562bf0d585d", resourceCulture);
            }
        }
        
        internal static string _84384908_ecb7_476d_91d4_47c7b6551d5a {
            get {
                return ResourceManager.GetString("84384908-ecb7-476d-91d4-47c7b6551d5a", resourceCulture);
            }
        }
        
        internal static string _84450d6a_e12c_4cd1_bc16_d78025e12a7b {
            get {
                return ResourceManager.GetString("84450d6a-e12c-4cd1-bc16-d78025e12a7b", resourceCulture);
            }
        }
        
        internal static string _84497ad7_0ffa_4170_8b53_d5d2e1a18413 {
            get {
                return ResourceManager.GetString("84497ad7-0ffa-4170-8b53-d5d2e1a18413", resourceCulture);
            }
        }
        
        internal static string _844ab50c_0392_4cb2_8fc4_2e8554a064af {
            get {
                return ResourceManager.GetString("844ab50c-0392-4cb2-8fc4-2e8554a064af", resourceCulture);
            }
        }
        
        internal static string _844b368b_4228_4f2c_aadf_c19e8d5a2e6d {
            get {
                return ResourceManager.GetString("844b368b-4228-4f2c-aadf-c19e8d5a2e6d", resourceCulture);
            }
        }
        
        internal static string _844dd0b3_5ad8_4af7_a544_9d3b1ad20e93 {
            get {
                return ResourceManager.GetString("844dd0b3-5ad8-4af7-a544-9d3b1ad20e93", resourceCulture);
            }
        }
        
        internal static string _8454f14a_bfe1_4f35_97ba_b9bb63a25a93 {
            get {
                return ResourceManager.GetString("8454f14a-bfe1-4f35-97ba-b9bb63a25a93", resourceCulture);
            }
        }
        
        internal static string _84578108_d6c5_4b78_bc06_240627eb7c85 {
            get {
                return ResourceManager.GetString("84578108-d6c5-4b78-bc06-240627eb7c85", resourceCulture);
            }
        }
        
        internal static string _845931c3_0e7c_4064_9b62_52cdb52c8fe5 {
            get {
                return ResourceManager.GetString("845931c3-0e7c-4064-9b62-52cdb52c8fe5", resourceCulture);
            }
        }
        
        internal static string _845d747c_1786_4a17_9fc4_d8cd7a4e7d61 {
            get {
                return ResourceManager.GetString("845d747c-1786-4a17-9fc4-d8cd7a4e7d61", resourceCulture);
            }
        }
        
        internal static string _845f1f20_a5e1_4abf_8668_ae985c7aa403 {
            get {
                return ResourceManager.GetString("845f1f20-a5e1-4abf-8668-ae985c7aa403", resourceCulture);
            }
        }
        
        internal static string _845f47da_bef3_477e_b25d_8f1d87c4f5aa {
            get {
                return ResourceManager.GetString("845f47da-bef3-477e-b25d-8f1d87c4f5aa", resourceCulture);
            }
        }
        
        internal static string _8469b9aa_688f_4761_870b_a11d97d39219 {
            get {
                return ResourceManager.GetString("8469b9aa-688f-4761-870b-a11d97d39219", resourceCulture);
            }
        }
        
        internal static string _84709b67_05ea_4111_9f85_61f71bf5833b {
            get {
                return ResourceManager.GetString("84709b67-05ea-4111-9f85-61f71bf5833b", resourceCulture);
            }
        }
        
        internal static string _8475f010_b44b_467c_ace6_bcced66bc6bf {
            get {
                return ResourceManager.GetString("8475f010-b44b-467c-ace6-bcced66bc6bf", resourceCulture);
            }
        }
        
        internal static string _8476c5c6_04ce_4922_982b_e9c9e853dedc {
            get {
                return ResourceManager.GetString("8476c5c6-04ce-4922-982b-e9c9e853dedc", resourceCulture);
            }
        }
        
        internal static string _84778dc7_048a_43b6_88b0_d7ab452588e4 {
            get {
                return ResourceManager.GetString("84778dc7-048a-43b6-88b0-d7ab452588e4", resourceCulture);
            }
        }
        
        internal static string _847d4029_defb_4ff6_89ef_8121b7c08b23 {
            get {
                return ResourceManager.GetString("847d4029-defb-4ff6-89ef-8121b7c08b23", resourceCulture);
            }
        }
        
        internal static string _84844217_fc1d_4a28_896b_a4bf4e70490f {
            get {
                return ResourceManager.GetString("84844217-fc1d-4a28-896b-a4bf4e70490f", resourceCulture);
            }
        }
        
        internal static string _848f3162_4b45_4b6d_820b_e8dc15ffb3bc {
            get {
                return ResourceManager.GetString("848f3162-4b45-4b6d-820b-e8dc15ffb3bc", resourceCulture);
            }
        }
        
        internal static string _84a2fafe_14b6_4be4_95b9_31556a28c0a1 {
            get {
                return ResourceManager.GetString("84a2fafe-14b6-4be4-95b9-31556a28c0a1", resourceCulture);
            }
        }
        
        internal static string _84b221d1_4a55_476c_bc83_e480f41fd947 {
            get {
                return ResourceManager.GetString("84b221d1-4a55-476c-bc83-e480f41fd947", resourceCulture);
            }
        }
        
        internal static string _84b46fe8_e011_4b22_8f30_242cbdda5bb0 {
            get {
                return ResourceManager.GetString("84b46fe8-e011-4b22-8f30-242cbdda5bb0", resourceCulture);
            }
        }
        
        internal static string _84b8ddbf_6017_4560_9dae_7cbd9f991427 {
            get {
                return ResourceManager.GetString("84b8ddbf-6017-4560-9dae-7cbd9f991427", resourceCulture);
            }
        }
        
        internal static string _84b95439_8cee_47af_a96f_b60ec4bdecb4 {
            get {
                return ResourceManager.GetString("84b95439-8cee-47af-a96f-b60ec4bdecb4", resourceCulture);
            }
        }
        
        internal static string _84be9763_80cd_4bef_87d4_4e0d1f2e7da9 {
            get {
                return ResourceManager.GetString("84be9763-80cd-4bef-87d4-4e0d1f2e7da9", resourceCulture);
            }
        }
        
        internal static string _84c48b4c_f461_4359_bb69_0f02b57fd01a {
            get {
                return ResourceManager.GetString("84c48b4c-f461-4359-bb69-0f02b57fd01a", resourceCulture);
            }
        }
        
        internal static string _84c49bef_eae7_4495_bc33_889e7aa2fce2 {
            get {
                return ResourceManager.GetString("84c49bef-eae7-4495-bc33-889e7aa2fce2", resourceCulture);
            }
        }
        
        internal static string _84cc084d_761b_4000_9d1a_728b252e6b43 {
            get {
                return ResourceManager.GetString("84cc084d-761b-4000-9d1a-728b252e6b43", resourceCulture);
            }
        }
        
        internal static string _84d3c44c_c2d3_4d9c_aeb6_5977ba1f9a7f {
            get {
                return ResourceManager.GetString("84d3c44c-c2d3-4d9c-aeb6-5977ba1f9a7f", resourceCulture);
            }
        }
        
        internal static string _84e223a5_987a_4e48_9348_ca7292693d04 {
            get {
                return ResourceManager.GetString("84e223a5-987a-4e48-9348-ca7292693d04", resourceCulture);
            }
        }
        
        internal static string _84ee2b4d_7a33_47bc_800f_a89633b21f6b {
            get {
                return ResourceManager.GetString("84ee2b4d-7a33-47bc-800f-a89633b21f6b", resourceCulture);
            }
        }
        
        internal static string _84feb458_6891_4ed3_9502_bc2afaac3dca {
            get {
                return ResourceManager.GetString("84feb458-6891-4ed3-9502-bc2afaac3dca", resourceCulture);
            }
        }
        
        internal static string _84fece6a_55d2_44c5_9727_6a3c47976272 {
            get {
                return ResourceManager.GetString("84fece6a-55d2-44c5-9727-6a3c47976272", resourceCulture);
            }
        }
        
        internal static string _85028bdb_7697_4cb0_9aa8_4162b7c1b8e2 {
            get {
                return ResourceManager.GetString("85028bdb-7697-4cb0-9aa8-4162b7c1b8e2", resourceCulture);
            }
        }
        
        internal static string _8505f0cd_7124_418c_ba58_431a8090e6bd {
            get {
                return ResourceManager.GetString("8505f0cd-7124-418c-ba58-431a8090e6bd", resourceCulture);
            }
        }
        
        internal static string _850add62_f065_4a3c_9cd0_c73362284dc9 {
            get {
                return ResourceManager.GetString("850add62-f065-4a3c-9cd0-c73362284dc9", resourceCulture);
            }
        }
        
        internal static string _85183613_e8d7_438d_a915_821ded91f76e {
            get {
                return ResourceManager.GetString("85183613-e8d7-438d-a915-821ded91f76e", resourceCulture);
            }
        }
        
        internal static string _851c4bbf_d6aa_44bd_bbd0_34c64678c47b {
            get {
                return ResourceManager.GetString("851c4bbf-d6aa-44bd-bbd0-34c64678c47b", resourceCulture);
            }
        }
        
        internal static string _8520961f_fcfb_4719_a908_ace8fedb853c {
            get {
                return ResourceManager.GetString("8520961f-fcfb-4719-a908-ace8fedb853c", resourceCulture);
            }
        }
        
        internal static string _852611b0_b854_46dc_924e_f2b41c9f7cd8 {
            get {
                return ResourceManager.GetString("852611b0-b854-46dc-924e-f2b41c9f7cd8", resourceCulture);
            }
        }
        
        internal static string _852ae20f_b546_4512_bcbe_8004951fe787 {
            get {
                return ResourceManager.GetString("852ae20f-b546-4512-bcbe-8004951fe787", resourceCulture);
            }
        }
        
        internal static string _85395d21_718e_4930_8520_13442b15f98b {
            get {
                return ResourceManager.GetString("85395d21-718e-4930-8520-13442b15f98b", resourceCulture);
            }
        }
        
        internal static string _853b13fb_c34b_4493_8aab_f54983a80b37 {
            get {
                return ResourceManager.GetString("853b13fb-c34b-4493-8aab-f54983a80b37", resourceCulture);
            }
        }
        
        internal static string _854f8613_c694_4854_a098_133ea4e2ec57 {
            get {
                return ResourceManager.GetString("854f8613-c694-4854-a098-133ea4e2ec57", resourceCulture);
            }
        }
        
        internal static string _8552c4f3_ed97_46f9_9662_4decff91ef76 {
            get {
                return ResourceManager.GetString("8552c4f3-ed97-46f9-9662-4decff91ef76", resourceCulture);
            }
        }
        
        internal static string _85548ac9_70ff_4ec9_87cb_d4718fc57149 {
            get {
                return ResourceManager.GetString("85548ac9-70ff-4ec9-87cb-d4718fc57149", resourceCulture);
            }
        }
        
        internal static string _855bf877_80bf_4e74_905d_31d965c3ada5 {
            get {
                return ResourceManager.GetString("855bf877-80bf-4e74-905d-31d965c3ada5", resourceCulture);
            }
        }
        
        internal static string _855eb291_dc55_4ea3_94c3_76475d5baf15 {
            get {
                return ResourceManager.GetString("855eb291-dc55-4ea3-94c3-76475d5baf15", resourceCulture);
            }
        }
        
        internal static string _8561bc1b_0e4a_453c_847c_5ea250d4adfb {
            get {
                return ResourceManager.GetString("8561bc1b-0e4a-453c-847c-5ea250d4adfb", resourceCulture);
            }
        }
        
        internal static string _856e7cc6_2270_4384_9f96_917816994979 {
            get {
                return ResourceManager.GetString("856e7cc6-2270-4384-9f96-917816994979", resourceCulture);
            }
        }
        
        internal static string _856f96c3_dc2d_4d35_a204_b2d902faeb5e {
            get {
                return ResourceManager.GetString("856f96c3-dc2d-4d35-a204-b2d902faeb5e", resourceCulture);
            }
        }
        
        internal static string _857eb65a_2191_4637_b584_6c2e389d42af {
            get {
                return ResourceManager.GetString("857eb65a-2191-4637-b584-6c2e389d42af", resourceCulture);
            }
        }
        
        internal static string _858a5ece_9264_4ff2_8752_516d4a740189 {
            get {
                return ResourceManager.GetString("858a5ece-9264-4ff2-8752-516d4a740189", resourceCulture);
            }
        }
        
        internal static string _85997b51_7e51_49ee_ad1d_b4f7b8f142da {
            get {
                return ResourceManager.GetString("85997b51-7e51-49ee-ad1d-b4f7b8f142da", resourceCulture);
            }
        }
        
        internal static string _859a8128_3c01_4651_9791_c688395fb94e {
            get {
                return ResourceManager.GetString("859a8128-3c01-4651-9791-c688395fb94e", resourceCulture);
            }
        }
        
        internal static string _859bcf6f_d5db_462e_81f3_4a61b2cb7bc6 {
            get {
                return ResourceManager.GetString("859bcf6f-d5db-462e-81f3-4a61b2cb7bc6", resourceCulture);
            }
        }
        
        internal static string _85a06bf7_bedf_43a8_a767_33b99c4ff59a {
            get {
                return ResourceManager.GetString("85a06bf7-bedf-43a8-a767-33b99c4ff59a", resourceCulture);
            }
        }
        
        internal static string _85a4b00a_329d_435d_aba2_0351542462e1 {
            get {
                return ResourceManager.GetString("85a4b00a-329d-435d-aba2-0351542462e1", resourceCulture);
            }
        }
        
        internal static string _85b9406a_1cee_4749_93ce_4c1b3dd7b2a7 {
            get {
                return ResourceManager.GetString("85b9406a-1cee-4749-93ce-4c1b3dd7b2a7", resourceCulture);
            }
        }
        
        internal static string _85ce77e1_dfb4_4752_a737_7b22036df714 {
            get {
                return ResourceManager.GetString("85ce77e1-dfb4-4752-a737-7b22036df714", resourceCulture);
            }
        }
        
        internal static string _85cfbcbb_d95f_4497_92a8_52e10d36da75 {
            get {
                return ResourceManager.GetString("85cfbcbb-d95f-4497-92a8-52e10d36da75", resourceCulture);
            }
        }
        
        internal static string _85df43b0_65f0_4f4e_b474_2ae2e845e8fe {
            get {
                return ResourceManager.GetString("85df43b0-65f0-4f4e-b474-2ae2e845e8fe", resourceCulture);
            }
        }
        
        internal static string _85e2511d_dcb2_4b5c_8560_988ebda3489a {
            get {
                return ResourceManager.GetString("85e2511d-dcb2-4b5c-8560-988ebda3489a", resourceCulture);
            }
        }
        
        internal static string _85e3a1e2_715c_4505_83ec_cfe76b310222 {
            get {
                return ResourceManager.GetString("85e3a1e2-715c-4505-83ec-cfe76b310222", resourceCulture);
            }
        }
        
        internal static string _85e44d91_78c5_4822_8d3d_bf4ea3b556fe {
            get {
                return ResourceManager.GetString("85e44d91-78c5-4822-8d3d-bf4ea3b556fe", resourceCulture);
            }
        }
        
        internal static string _85e779a1_a80b_43b0_863a_031fa2390c2e {
            get {
                return ResourceManager.GetString("85e779a1-a80b-43b0-863a-031fa2390c2e", resourceCulture);
            }
        }
        
        internal static string _85e87972_9df2_4a09_886c_8e9a1534eaff {
            get {
                return ResourceManager.GetString("85e87972-9df2-4a09-886c-8e9a1534eaff", resourceCulture);
            }
        }
        
        internal static string _85f47eac_51c9_4f97_b1d1_c7228b93a553 {
            get {
                return ResourceManager.GetString("85f47eac-51c9-4f97-b1d1-c7228b93a553", resourceCulture);
            }
        }
        
        internal static string _8601ed1f_53c5_4a41_b602_c0aa15441d84 {
            get {
                return ResourceManager.GetString("8601ed1f-53c5-4a41-b602-c0aa15441d84", resourceCulture);
            }
        }
        
        internal static string _86046c3b_60d6_4fe2_b758_313951905a44 {
            get {
                return ResourceManager.GetString("86046c3b-60d6-4fe2-b758-313951905a44", resourceCulture);
            }
        }
        
        internal static string _8606c3db_3460_42c8_80c1_d48d529e8ef1 {
            get {
                return ResourceManager.GetString("8606c3db-3460-42c8-80c1-d48d529e8ef1", resourceCulture);
            }
        }
        
        internal static string _86088d9a_645e_4002_9982_e297494003de {
            get {
                return ResourceManager.GetString("86088d9a-645e-4002-9982-e297494003de", resourceCulture);
            }
        }
        
        internal static string _860e9919_bbbb_4ef7_ae8f_98adf94b37b8 {
            get {
                return ResourceManager.GetString("860e9919-bbbb-4ef7-ae8f-98adf94b37b8", resourceCulture);
            }
        }
        
        internal static string _8610bf33_8844_41ba_970c_a4e568f0bd08 {
            get {
                return ResourceManager.GetString("8610bf33-8844-41ba-970c-a4e568f0bd08", resourceCulture);
            }
        }
        
        internal static string _8617e6a8_febe_4761_a580_3917e417b159 {
            get {
                return ResourceManager.GetString("8617e6a8-febe-4761-a580-3917e417b159", resourceCulture);
            }
        }
        
        internal static string _861e653e_e72b_47e5_a1cb_e9d91f497ce1 {
            get {
                return ResourceManager.GetString("861e653e-e72b-47e5-a1cb-e9d91f497ce1", resourceCulture);
            }
        }
        
        internal static string _862355d4_5b0d_4551_be6b_74904e561f16 {
            get {
                return ResourceManager.GetString("862355d4-5b0d-4551-be6b-74904e561f16", resourceCulture);
            }
        }
        
        internal static string _8624bb5d_0e73_459b_8cc7_cba90437a550 {
            get {
                return ResourceManager.GetString("8624bb5d-0e73-459b-8cc7-cba90437a550", resourceCulture);
            }
        }
        
        internal static string _862e2a7e_decd_44cb_b3cc_6115e0568e44 {
            get {
                return ResourceManager.GetString("862e2a7e-decd-44cb-b3cc-6115e0568e44", resourceCulture);
            }
        }
        
        internal static string _86340223_9488_4a1d_a54d_7a59075b257f {
            get {
                return ResourceManager.GetString("86340223-9488-4a1d-a54d-7a59075b257f", resourceCulture);
            }
        }
        
        internal static string _86376e0c_0b70_4163_b357_d34469ca0010 {
            get {
                return ResourceManager.GetString("86376e0c-0b70-4163-b357-d34469ca0010", resourceCulture);
            }
        }
        
        internal static string _863a2d15_4a8c_4240_838e_607fe47df7fd {
            get {
                return ResourceManager.GetString("863a2d15-4a8c-4240-838e-607fe47df7fd", resourceCulture);
            }
        }
        
        internal static string _863d7dd8_bbd7_4eb5_98ea_e7d94554aa34 {
            get {
                return ResourceManager.GetString("863d7dd8-bbd7-4eb5-98ea-e7d94554aa34", resourceCulture);
            }
        }
        
        internal static string _8642ea1f_7e07_45bd_a9a3_c3a3d06d07e7 {
            get {
                return ResourceManager.GetString("8642ea1f-7e07-45bd-a9a3-c3a3d06d07e7", resourceCulture);
            }
        }
        
        internal static string _8660ee75_02e8_463c_9762_49aef408e563 {
            get {
                return ResourceManager.GetString("8660ee75-02e8-463c-9762-49aef408e563", resourceCulture);
            }
        }
        
        internal static string _866105cb_6cbd_4fd4_ae92_b3f976cb14f3 {
            get {
                return ResourceManager.GetString("866105cb-6cbd-4fd4-ae92-b3f976cb14f3", resourceCulture);
            }
        }
        
        internal static string _866e4142_baba_4390_ab22_755891720341 {
            get {
                return ResourceManager.GetString("866e4142-baba-4390-ab22-755891720341", resourceCulture);
            }
        }
        
        internal static string _8680d06d_4fd0_4a7f_a4a7_48c35ce25d8c {
            get {
                return ResourceManager.GetString("8680d06d-4fd0-4a7f-a4a7-48c35ce25d8c", resourceCulture);
            }
        }
        
        internal static string _868b279c_ecf6_4256_bb71_104d59bf01d8 {
            get {
                return ResourceManager.GetString("868b279c-ecf6-4256-bb71-104d59bf01d8", resourceCulture);
            }
        }
        
        internal static string _868dfc1b_5f42_4582_afac_be09f5621d40 {
            get {
                return ResourceManager.GetString("868dfc1b-5f42-4582-afac-be09f5621d40", resourceCulture);
            }
        }
        
        internal static string _8690425f_1de5_4295_9434_a78b74d44989 {
            get {
                return ResourceManager.GetString("8690425f-1de5-4295-9434-a78b74d44989", resourceCulture);
            }
        }
        
        internal static string _8692adf6_2b6e_4390_afe9_eb926d3cb7e3 {
            get {
                return ResourceManager.GetString("8692adf6-2b6e-4390-afe9-eb926d3cb7e3", resourceCulture);
            }
        }
        
        internal static string _86981f5a_1687_492c_893d_1b51d196d975 {
            get {
                return ResourceManager.GetString("86981f5a-1687-492c-893d-1b51d196d975", resourceCulture);
            }
        }
        
        internal static string _86a8f233_8ca7_457b_95b0_079904741557 {
            get {
                return ResourceManager.GetString("86a8f233-8ca7-457b-95b0-079904741557", resourceCulture);
            }
        }
        
        internal static string _86aea3e9_dad6_49bf_8b05_4ab2f7d139fa {
            get {
                return ResourceManager.GetString("86aea3e9-dad6-49bf-8b05-4ab2f7d139fa", resourceCulture);
            }
        }
        
        internal static string _86b3b0e8_d360_4c2e_ab17_65167e7034f9 {
            get {
                return ResourceManager.GetString("86b3b0e8-d360-4c2e-ab17-65167e7034f9", resourceCulture);
            }
        }
        
        internal static string _86be2798_4039_4d2b_a9bc_57b98c199194 {
            get {
                return ResourceManager.GetString("86be2798-4039-4d2b-a9bc-57b98c199194", resourceCulture);
            }
        }
        
        internal static string _86c41337_e4de_41dd_99ac_ee210302262b {
            get {
                return ResourceManager.GetString("86c41337-e4de-41dd-99ac-ee210302262b", resourceCulture);
            }
        }
        
        internal static string _86c92694_5a4b_4226_a2d1_8b356df3ad69 {
            get {
                return ResourceManager.GetString("86c92694-5a4b-4226-a2d1-8b356df3ad69", resourceCulture);
            }
        }
        
        internal static string _86d54c84_d3f5_4b94_9ed9_59649da778e2 {
            get {
                return ResourceManager.GetString("86d54c84-d3f5-4b94-9ed9-59649da778e2", resourceCulture);
            }
        }
        
        internal static string _86dcc804_366e_4541_986e_b8e1401b4ff6 {
            get {
                return ResourceManager.GetString("86dcc804-366e-4541-986e-b8e1401b4ff6", resourceCulture);
            }
        }
        
        internal static string _86de9e88_4140_4197_b424_9a3cf2cdca00 {
            get {
                return ResourceManager.GetString("86de9e88-4140-4197-b424-9a3cf2cdca00", resourceCulture);
            }
        }
        
        internal static string _86e05bff_f323_4ef7_9325_7d40626a6198 {
            get {
                return ResourceManager.GetString("86e05bff-f323-4ef7-9325-7d40626a6198", resourceCulture);
            }
        }
        
        internal static string _86e5db1c_9323_4917_a113_7b6fbda73807 {
            get {
                return ResourceManager.GetString("86e5db1c-9323-4917-a113-7b6fbda73807", resourceCulture);
            }
        }
        
        internal static string _86e98e8d_fbd0_431b_9a9c_47a772d586e0 {
            get {
                return ResourceManager.GetString("86e98e8d-fbd0-431b-9a9c-47a772d586e0", resourceCulture);
            }
        }
        
        internal static string _86eb0af3_385a_4596_8d52_27772b0ccb31 {
            get {
                return ResourceManager.GetString("86eb0af3-385a-4596-8d52-27772b0ccb31", resourceCulture);
            }
        }
        
        internal static string _86f2af8f_9ae4_413e_bad5_387544d54f76 {
            get {
                return ResourceManager.GetString("86f2af8f-9ae4-413e-bad5-387544d54f76", resourceCulture);
            }
        }
        
        internal static string _86f4ce57_6fca_4d3e_b2c4_bc3711c56360 {
            get {
                return ResourceManager.GetString("86f4ce57-6fca-4d3e-b2c4-bc3711c56360", resourceCulture);
            }
        }
        
        internal static string _86f7a2d9_ee68_4779_be8b_76f9563bcb94 {
            get {
                return ResourceManager.GetString("86f7a2d9-ee68-4779-be8b-76f9563bcb94", resourceCulture);
            }
        }
        
        internal static string _86fbdafd_bb60_4928_b2ff_18e2dd805db9 {
            get {
                return ResourceManager.GetString("86fbdafd-bb60-4928-b2ff-18e2dd805db9", resourceCulture);
            }
        }
        
        internal static string _870fcbaf_c3f8_4cc8_8aea_22a4d4990285 {
            get {
                return ResourceManager.GetString("870fcbaf-c3f8-4cc8-8aea-22a4d4990285", resourceCulture);
            }
        }
        
        internal static string _87153553_9258_4c62_85ed_bb257cc330d8 {
            get {
                return ResourceManager.GetString("87153553-9258-4c62-85ed-bb257cc330d8", resourceCulture);
            }
        }
        
        internal static string _871a3f8f_05c7_43c5_9827_919f57a3c454 {
            get {
                return ResourceManager.GetString("871a3f8f-05c7-43c5-9827-919f57a3c454", resourceCulture);
            }
        }
        
        internal static string _871ac398_a6ad_4c5e_a8ba_8d1bff869e92 {
            get {
                return ResourceManager.GetString("871ac398-a6ad-4c5e-a8ba-8d1bff869e92", resourceCulture);
            }
        }
        
        internal static string _871d49d4_a440_49b2_9362_b8c25a44b9ff {
            get {
                return ResourceManager.GetString("871d49d4-a440-49b2-9362-b8c25a44b9ff", resourceCulture);
            }
        }
        
        internal static string _8721529a_ab35_407e_b71f_d05735cdbcbe {
            get {
                return ResourceManager.GetString("8721529a-ab35-407e-b71f-d05735cdbcbe", resourceCulture);
            }
        }
        
        internal static string _87255358_8aea_424a_b695_e353cbab6397 {
            get {
                return ResourceManager.GetString("87255358-8aea-424a-b695-e353cbab6397", resourceCulture);
            }
        }
        
        internal static string _8729ca53_e0d9_4158_96ca_865f81e76a41 {
            get {
                return ResourceManager.GetString("8729ca53-e0d9-4158-96ca-865f81e76a41", resourceCulture);
            }
        }
        
        internal static string _872cbe1a_841b_4c57_8d1c_703aabe2389b {
            get {
                return ResourceManager.GetString("872cbe1a-841b-4c57-8d1c-703aabe2389b", resourceCulture);
            }
        }
        
        internal static string _872fb40b_9aa4_404b_95de_9dfee5bb6512 {
            get {
                return ResourceManager.GetString("872fb40b-9aa4-404b-95de-9dfee5bb6512", resourceCulture);
            }
        }
        
        internal static string _8738ef01_4fff_4896_8e56_e0d37097243e {
            get {
                return ResourceManager.GetString("8738ef01-4fff-4896-8e56-e0d37097243e", resourceCulture);
            }
        }
    }
}
