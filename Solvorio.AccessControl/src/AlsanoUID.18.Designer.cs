namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _45f3abaf_5017_4069_a9a7_e5c07dcd6b96 {
            get {
                return ResourceManager.GetString("45f3abaf-5017-4069-a9a7-e5c07dcd6b96", resourceCulture);
            }
        }
        
        internal static string _45f3c7f5_118c_4be9_8e1d_1765c2e7a8a8 {
            get {
                return ResourceManager.GetString("45f3c7f5-118c-4be9-8e1d-1765c2e7a8a8", resourceCulture);
            }
        }
        
        internal static string _45f709ae_11f5_4402_861f_ef5aee7bfde6 {
            get {
                return ResourceManager.GetString("45f709ae-11f5-4402-861f-ef5aee7bfde6", resourceCulture);
            }
        }
        
        internal static string _45fbda50_8a3e_4825_b050_8ae4b2463a6c {
            get {
                return ResourceManager.GetString("45fbda50-8a3e-4825-b050-8ae4b2463a6c", resourceCulture);
            }
        }
        
        internal static string _46054651_c526_4d25_bab4_7c59433b0432 {
            get {
                return ResourceManager.GetString("46054651-c526-4d25-bab4-7c59433b0432", resourceCulture);
            }
        }
        
        internal static string _46080acd_70d2_4083_a6d9_5489bca3c001 {
            get {
                return ResourceManager.GetString("46080acd-70d2-4083-a6d9-5489bca3c001", resourceCulture);
            }
        }
        
        internal static string _460bb3b8_a02e_429c_87c2_f8b8746e268d {
            get {
                return ResourceManager.GetString("460bb3b8-a02e-429c-87c2-f8b8746e268d", resourceCulture);
            }
        }
        
        internal static string _460f252d_f525_4c7c_beb8_d90f60fed5ea {
            get {
                return ResourceManager.GetString("460f252d-f525-4c7c-beb8-d90f60fed5ea", resourceCulture);
            }
        }
        
        internal static string _4612912b_2d11_4730_aa1b_5414be4d118b {
            get {
                return ResourceManager.GetString("4612912b-2d11-4730-aa1b-5414be4d118b", resourceCulture);
            }
        }
        
        internal static string _4624c300_7878_496c_adf6_bd84c57fc282 {
            get {
                return ResourceManager.GetString("4624c300-7878-496c-adf6-bd84c57fc282", resourceCulture);
            }
        }
        
        internal static string _46341299_4cfe_44df_8dda_848c07f0844f {
            get {
                return ResourceManager.GetString("46341299-4cfe-44df-8dda-848c07f0844f", resourceCulture);
            }
        }
        
        internal static string _463787d1_deb2_48a9_8d97_1423355de61d {
            get {
                return ResourceManager.GetString("463787d1-deb2-48a9-8d97-1423355de61d", resourceCulture);
            }
        }
        
        internal static string _4638b3c2_3f9d_455e_80fe_08814ca72304 {
            get {
                return ResourceManager.GetString("4638b3c2-3f9d-455e-80fe-08814ca72304", resourceCulture);
            }
        }
        
        internal static string _46436643_3ba5_4ed2_9e7b_bb681d75f132 {
            get {
                return ResourceManager.GetString("46436643-3ba5-4ed2-9e7b-bb681d75f132", resourceCulture);
            }
        }
        
        internal static string _46446f52_515f_49bf_a265_aff2ef761f19 {
            get {
                return ResourceManager.GetString("46446f52-515f-49bf-a265-aff2ef761f19", resourceCulture);
            }
        }
        
        internal static string _46488fd7_8372_4c4b_9812_666a475b8f03 {
            get {
                return ResourceManager.GetString("46488fd7-8372-4c4b-9812-666a475b8f03", resourceCulture);
            }
        }
        
        internal static string _464b87a1_c954_4545_8458_c0b1100a3654 {
            get {
                return ResourceManager.GetString("464b87a1-c954-4545-8458-c0b1100a3654", resourceCulture);
            }
        }
        
        internal static string _4652bbd4_03e9_45aa_a91b_192c6b0f6489 {
            get {
                return ResourceManager.GetString("4652bbd4-03e9-45aa-a91b-192c6b0f6489", resourceCulture);
            }
        }
        
        internal static string _4652fd12_2073_4920_96a9_6c6b00daed6e {
            get {
                return ResourceManager.GetString("4652fd12-2073-4920-96a9-6c6b00daed6e", resourceCulture);
            }
        }
        
        internal static string _465a46ce_f7b6_41ef_b177_29d67f6244f4 {
            get {
                return ResourceManager.GetString("465a46ce-f7b6-41ef-b177-29d67f6244f4", resourceCulture);
            }
        }
        
        internal static string _466b0c65_4ec0_45c8_a87c_7ce147f4b08a {
            get {
                return ResourceManager.GetString("466b0c65-4ec0-45c8-a87c-7ce147f4b08a", resourceCulture);
            }
        }
        
        internal static string _467920a8_a32a_4b11_bdb7_f14a3bccf867 {
            get {
                return ResourceManager.GetString("467920a8-a32a-4b11-bdb7-f14a3bccf867", resourceCulture);
            }
        }
        
        internal static string _467966a5_632d_4f67_b142_394dbec8fec8 {
            get {
                return ResourceManager.GetString("467966a5-632d-4f67-b142-394dbec8fec8", resourceCulture);
            }
        }
        
        internal static string _467d8242_86dd_4ed7_988b_964162fa2847 {
            get {
                return ResourceManager.GetString("467d8242-86dd-4ed7-988b-964162fa2847", resourceCulture);
            }
        }
        
        internal static string _46829a4a_10b6_40de_bf91_8d8567c4588d {
            get {
                return ResourceManager.GetString("46829a4a-10b6-40de-bf91-8d8567c4588d", resourceCulture);
            }
        }
        
        internal static string _46831464_8832_48f5_80f9_27772c75631e {
            get {
                return ResourceManager.GetString("46831464-8832-48f5-80f9-27772c75631e", resourceCulture);
            }
        }
        
        internal static string _46843262_31c2_4f94_80b9_171cabff4b4f {
            get {
                return ResourceManager.GetString("46843262-31c2-4f94-80b9-171cabff4b4f", resourceCulture);
            }
        }
        
        internal static string _468aa1d0_444a_48ae_a5bb_3491a74d7bce {
            get {
                return ResourceManager.GetString("468aa1d0-444a-48ae-a5bb-3491a74d7bce", resourceCulture);
            }
        }
        
        internal static string _468afaac_f295_4b7f_8a9c_47fa74a641a5 {
            get {
                return ResourceManager.GetString("468afaac-f295-4b7f-8a9c-47fa74a641a5", resourceCulture);
            }
        }
        
        internal static string _46902ddb_12cf_4b42_a2f8_bdbe604562c7 {
            get {
                return ResourceManager.GetString("46902ddb-12cf-4b42-a2f8-bdbe604562c7", resourceCulture);
            }
        }
        
        internal static string _4692f432_859b_4fc5_ae43_82387d586e1e {
            get {
                return ResourceManager.GetString("4692f432-859b-4fc5-ae43-82387d586e1e", resourceCulture);
            }
        }
        
        internal static string _46943a65_e906_4ee1_bb21_b71864d31ae6 {
            get {
                return ResourceManager.GetString("46943a65-e906-4ee1-bb21-b71864d31ae6", resourceCulture);
            }
        }
        
        internal static string _46980e61_552e_4c83_9607_596d9b8bdc89 {
            get {
                return ResourceManager.GetString("46980e61-552e-4c83-9607-596d9b8bdc89", resourceCulture);
            }
        }
        
        internal static string _469dd273_8d21_4d02_a7c9_2ab4668c45b0 {
            get {
                return ResourceManager.GetString("469dd273-8d21-4d02-a7c9-2ab4668c45b0", resourceCulture);
            }
        }
        
        internal static string _46a12b50_fe9f_495f_b2ca_0085d2726776 {
            get {
                return ResourceManager.GetString("46a12b50-fe9f-495f-b2ca-0085d2726776", resourceCulture);
            }
        }
        
        internal static string _46a30a22_4c21_4593_991f_8fece3e7f8c2 {
            get {
                return ResourceManager.GetString("46a30a22-4c21-4593-991f-8fece3e7f8c2", resourceCulture);
            }
        }
        
        internal static string _46aa5b08_aed7_4422_b96e_a7ead8478c94 {
            get {
                return ResourceManager.GetString("46aa5b08-aed7-4422-b96e-a7ead8478c94", resourceCulture);
            }
        }
        
        internal static string _46af6342_d6a0_441a_874b_f17cfd8af260 {
            get {
                return ResourceManager.GetString("46af6342-d6a0-441a-874b-f17cfd8af260", resourceCulture);
            }
        }
        
        internal static string _46b02c4e_a57c_4f97_92fb_8984685e2f66 {
            get {
                return ResourceManager.GetString("46b02c4e-a57c-4f97-92fb-8984685e2f66", resourceCulture);
            }
        }
        
        internal static string _46b9bdc4_e295_4d6c_a9ac_ecf1f06db937 {
            get {
                return ResourceManager.GetString("46b9bdc4-e295-4d6c-a9ac-ecf1f06db937", resourceCulture);
            }
        }
        
        internal static string _46bb5476_7134_40c1_b188_80d7f85e9f0b {
            get {
                return ResourceManager.GetString("46bb5476-7134-40c1-b188-80d7f85e9f0b", resourceCulture);
            }
        }
        
        internal static string _46bd1c50_97ea_42c5_9e17_dc20e4083c0c {
            get {
                return ResourceManager.GetString("46bd1c50-97ea-42c5-9e17-dc20e4083c0c", resourceCulture);
            }
        }
        
        internal static string _46bd59fb_b442_456f_ba8a_e6d0a5baf284 {
            get {
                return ResourceManager.GetString("46bd59fb-b442-456f-ba8a-e6d0a5baf284", resourceCulture);
            }
        }
        
        internal static string _46c1745a_512a_4d62_aa16_1743e3c09cff {
            get {
                return ResourceManager.GetString("46c1745a-512a-4d62-aa16-1743e3c09cff", resourceCulture);
            }
        }
        
        internal static string _46c24ad6_a64f_4537_880f_cf9818d6e6e5 {
            get {
                return ResourceManager.GetString("46c24ad6-a64f-4537-880f-cf9818d6e6e5", resourceCulture);
            }
        }
        
        internal static string _46c5f693_cf96_4b01_b9a5_adf8ae06d74e {
            get {
                return ResourceManager.GetString("46c5f693-cf96-4b01-b9a5-adf8ae06d74e", resourceCulture);
            }
        }
        
        internal static string _46d2b205_cf09_4f17_88ca_2abcd249e5b2 {
            get {
                return ResourceManager.GetString("46d2b205-cf09-4f17-88ca-2abcd249e5b2", resourceCulture);
            }
        }
        
        internal static string _46d4d7ba_b897_42d4_9916_3a94f0843617 {
            get {
                return ResourceManager.GetString("46d4d7ba-b897-42d4-9916-3a94f0843617", resourceCulture);
            }
        }
        
        internal static string _46df988d_6bfd_4635_a387_34904a8e932c {
            get {
                return ResourceManager.GetString("46df988d-6bfd-4635-a387-34904a8e932c", resourceCulture);
            }
        }
        
        internal static string _46e4a5bc_d96a_4b7c_b446_311ed9f74f55 {
            get {
                return ResourceManager.GetString("46e4a5bc-d96a-4b7c-b446-311ed9f74f55", resourceCulture);
            }
        }
        
        internal static string _46ec4421_0be6_4f5e_8c45_b1221564962a {
            get {
                return ResourceManager.GetString("46ec4421-0be6-4f5e-8c45-b1221564962a", resourceCulture);
            }
        }
        
        internal static string _46eddce0_0163_40ff_9f3e_fcfcb4e52475 {
            get {
                return ResourceManager.GetString("46eddce0-0163-40ff-9f3e-fcfcb4e52475", resourceCulture);
            }
        }
        
        internal static string _46eecc8e_cd4f_483e_b0dc_37fe0f9409de {
            get {
                return ResourceManager.GetString("46eecc8e-cd4f-483e-b0dc-37fe0f9409de", resourceCulture);
            }
        }
        
        internal static string _46ffa2c2_c239_4575_a271_c99d54a8c2c3 {
            get {
                return ResourceManager.GetString("46ffa2c2-c239-4575-a271-c99d54a8c2c3", resourceCulture);
            }
        }
        
        internal static string _47026379_bad5_4a58_adb6_fc217516c742 {
            get {
                return ResourceManager.GetString("47026379-bad5-4a58-adb6-fc217516c742", resourceCulture);
            }
        }
        
        internal static string _47183d5c_cbfc_42c3_8899_d3194a1fe9bf {
            get {
                return ResourceManager.GetString("47183d5c-cbfc-42c3-8899-d3194a1fe9bf", resourceCulture);
            }
        }
        
        internal static string _471a9483_eb2d_4aa6_835d_56142e2acda5 {
            get {
                return ResourceManager.GetString("471a9483-eb2d-4aa6-835d-56142e2acda5", resourceCulture);
            }
        }
        
        internal static string _471f902c_9734_43d6_a2a7_a9238f27e4a6 {
            get {
                return ResourceManager.GetString("471f902c-9734-43d6-a2a7-a9238f27e4a6", resourceCulture);
            }
        }
        
        internal static string _4728b667_781c_4420_96bd_4202260dde79 {
            get {
                return ResourceManager.GetString("4728b667-781c-4420-96bd-4202260dde79", resourceCulture);
            }
        }
        
        internal static string _472a3779_78a4_4720_bc9e_83389d498011 {
            get {
                return ResourceManager.GetString("472a3779-78a4-4720-bc9e-83389d498011", resourceCulture);
            }
        }
        
        internal static string _4732a448_c00e_4788_871a_1ad4def7ec22 {
            get {
                return ResourceManager.GetString("4732a448-c00e-4788-871a-1ad4def7ec22", resourceCulture);
            }
        }
        
        internal static string _474050d7_8698_4c84_b830_ad6e591a46b9 {
            get {
                return ResourceManager.GetString("474050d7-8698-4c84-b830-ad6e591a46b9", resourceCulture);
            }
        }
        
        internal static string _4747ec01_18b3_4c87_a027_8a41c337e600 {
            get {
                return ResourceManager.GetString("4747ec01-18b3-4c87-a027-8a41c337e600", resourceCulture);
            }
        }
        
        internal static string _4747f6e1_a334_4be5_b097_ec81a09fdc2c {
            get {
                return ResourceManager.GetString("4747f6e1-a334-4be5-b097-ec81a09fdc2c", resourceCulture);
            }
        }
        
        internal static string _4751c0b4_4b12_4771_a23a_b9ff4214897d {
            get {
                return ResourceManager.GetString("4751c0b4-4b12-4771-a23a-b9ff4214897d", resourceCulture);
            }
        }
        
        internal static string _47545d3a_de6d_4c31_931a_9f1b3e16b383 {
            get {
                return ResourceManager.GetString("47545d3a-de6d-4c31-931a-9f1b3e16b383", resourceCulture);
            }
        }
        
        internal static string _4758c5a2_03b9_4ea6_885b_448f4bdb786d {
            get {
                return ResourceManager.GetString("4758c5a2-03b9-4ea6-885b-448f4bdb786d", resourceCulture);
            }
        }
        
        internal static string _475ac08d_2110_4d37_b417_3087cd2803ff {
            get {
                return ResourceManager.GetString("475ac08d-2110-4d37-b417-3087cd2803ff", resourceCulture);
            }
        }
        
        internal static string _475bed5d_2313_409c_9262_19d1cc0d335e {
            get {
                return ResourceManager.GetString("475bed5d-2313-409c-9262-19d1cc0d335e", resourceCulture);
            }
        }
        
        internal static string _4762eef5_e591_403c_a808_39ca76cc0c7e {
            get {
                return ResourceManager.GetString("4762eef5-e591-403c-a808-39ca76cc0c7e", resourceCulture);
            }
        }
        
        internal static string _476c00e9_f2d1_4a2b_bddd_6c733ec1300f {
            get {
                return ResourceManager.GetString("476c00e9-f2d1-4a2b-bddd-6c733ec1300f", resourceCulture);
            }
        }
        
        internal static string _4770f931_4f5d_4cea_b925_44775fef4dd0 {
            get {
                return ResourceManager.GetString("4770f931-4f5d-4cea-b925-44775fef4dd0", resourceCulture);
            }
        }
        
        internal static string _4773453c_b1af_4b93_af72_c2a03b900381 {
            get {
                return ResourceManager.GetString("4773453c-b1af-4b93-af72-c2a03b900381", resourceCulture);
            }
        }
        
        internal static string _477c5986_4c07_4992_8a33_0e0766280bd1 {
            get {
                return ResourceManager.GetString("477c5986-4c07-4992-8a33-0e0766280bd1", resourceCulture);
            }
        }
        
        internal static string _477d6f57_3f07_4f1a_8312_1623fda1b1e6 {
            get {
                return ResourceManager.GetString("477d6f57-3f07-4f1a-8312-1623fda1b1e6", resourceCulture);
            }
        }
        
        internal static string _477f33f0_86ab_4e0c_bf72_3b619160c644 {
            get {
                return ResourceManager.GetString("477f33f0-86ab-4e0c-bf72-3b619160c644", resourceCulture);
            }
        }
        
        internal static string _47853658_2c06_4308_94b7_99cd2976911d {
            get {
                return ResourceManager.GetString("47853658-2c06-4308-94b7-99cd2976911d", resourceCulture);
            }
        }
        
        internal static string _478e7de9_b716_4995_b90c_bc6eb2a3f9c1 {
            get {
                return ResourceManager.GetString("478e7de9-b716-4995-b90c-bc6eb2a3f9c1", resourceCulture);
            }
        }
        
        internal static string _47908415_16fe_4a2c_8fd4_1f12ad8f6815 {
            get {
                return ResourceManager.GetString("47908415-16fe-4a2c-8fd4-1f12ad8f6815", resourceCulture);
            }
        }
        
        internal static string _47a3b91e_5eef_4591_923f_61fb9c7ffbb8 {
            get {
                return ResourceManager.GetString("47a3b91e-5eef-4591-923f-61fb9c7ffbb8", resourceCulture);
            }
        }
        
        internal static string _47a84fae_28fd_4451_b05a_d7b3972f7b1f {
            get {
                return ResourceManager.GetString("47a84fae-28fd-4451-b05a-d7b3972f7b1f", resourceCulture);
            }
        }
        
        internal static string _47ae58a8_0de2_454f_94a5_1dbc37088be4 {
            get {
                return ResourceManager.GetString("47ae58a8-0de2-454f-94a5-1dbc37088be4", resourceCulture);
            }
        }
        
        internal static string _47afea77_7b15_48e4_a432_efd1ce7a81e7 {
            get {
                return ResourceManager.GetString("47afea77-7b15-48e4-a432-efd1ce7a81e7", resourceCulture);
            }
        }
        
        internal static string _47b780e9_e4a3_4a7e_bd50_d4d6262c8831 {
            get {
                return ResourceManager.GetString("47b780e9-e4a3-4a7e-bd50-d4d6262c8831", resourceCulture);
            }
        }
        
        internal static string _47c1711c_77fc_4e42_ab8d_e552f2dcb722 {
            get {
                return ResourceManager.GetString("47c1711c-77fc-4e42-ab8d-e552f2dcb722", resourceCulture);
            }
        }
        
        internal static string _47c29c7a_09f3_4008_8af6_012fcd7654c2 {
            get {
                return ResourceManager.GetString("47c29c7a-09f3-4008-8af6-012fcd7654c2", resourceCulture);
            }
        }
        
        internal static string _47cbbf9e_b5b5_43cf_96cb_73abadf56460 {
            get {
                return ResourceManager.GetString("47cbbf9e-b5b5-43cf-96cb-73abadf56460", resourceCulture);
            }
        }
        
        internal static string _47e507ed_d410_48fa_8fe3_9b023801aa38 {
            get {
                return ResourceManager.GetString("47e507ed-d410-48fa-8fe3-9b023801aa38", resourceCulture);
            }
        }
        
        internal static string _47e55bec_2eba_40b3_9717_c8385904bab2 {
            get {
                return ResourceManager.GetString("47e55bec-2eba-40b3-9717-c8385904bab2", resourceCulture);
            }
        }
        
        internal static string _47ece587_9200_41c5_9ce5_26cf28731f95 {
            get {
                return ResourceManager.GetString("47ece587-9200-41c5-9ce5-26cf28731f95", resourceCulture);
            }
        }
        
        internal static string _47f12c58_ce1d_4092_95df_1f4a4167201a {
            get {
                return ResourceManager.GetString("47f12c58-ce1d-4092-95df-1f4a4167201a", resourceCulture);
            }
        }
        
        internal static string _47f47697_9cb6_4a17_800d_ab70e30446c1 {
            get {
                return ResourceManager.GetString("47f47697-9cb6-4a17-800d-ab70e30446c1", resourceCulture);
            }
        }
        
        internal static string _47f79324_bb4b_497a_ba32_446d235384bf {
            get {
                return ResourceManager.GetString("47f79324-bb4b-497a-ba32-446d235384bf", resourceCulture);
            }
        }
        
        internal static string _48002fe8_1fea_489e_a67a_17c0940fa110 {
            get {
                return ResourceManager.GetString("48002fe8-1fea-489e-a67a-17c0940fa110", resourceCulture);
            }
        }
        
        internal static string _480478e6_0c87_4b4c_822a_71cf8cff5430 {
            get {
                return ResourceManager.GetString("480478e6-0c87-4b4c-822a-71cf8cff5430", resourceCulture);
            }
        }
        
        internal static string _48087ff6_45c3_4b52_90f3_442833cc4595 {
            get {
                return ResourceManager.GetString("48087ff6-45c3-4b52-90f3-442833cc4595", resourceCulture);
            }
        }
        
        internal static string _480b1ae9_4304_4a14_9192_00e0aa6d2c3f {
            get {
                return ResourceManager.GetString("480b1ae9-4304-4a14-9192-00e0aa6d2c3f", resourceCulture);
            }
        }
        
        internal static string _480e0d90_4e83_41e4_88a1_68bfd46d3346 {
            get {
                return ResourceManager.GetString("480e0d90-4e83-41e4-88a1-68bfd46d3346", resourceCulture);
            }
        }
        
        internal static string _4811e1fa_00f3_4212_a132_15937a899d79 {
            get {
                return ResourceManager.GetString("4811e1fa-00f3-4212-a132-15937a899d79", resourceCulture);
            }
        }
        
        internal static string _481a01cd_4686_4661_8506_8038d9272bcb {
            get {
                return ResourceManager.GetString("481a01cd-4686-4661-8506-8038d9272bcb", resourceCulture);
            }
        }
        
        internal static string _481b4c71_080d_444b_ba91_143e1922e43e {
            get {
                return ResourceManager.GetString("481b4c71-080d-444b-ba91-143e1922e43e", resourceCulture);
            }
        }
        
        internal static string _481f2086_5cca_49b4_a575_15dc3aa3f700 {
            get {
                return ResourceManager.GetString("481f2086-5cca-49b4-a575-15dc3aa3f700", resourceCulture);
            }
        }
        
        internal static string _481f53d8_2e76_4c47_bc35_4fc6712e38ee {
            get {
                return ResourceManager.GetString("481f53d8-2e76-4c47-bc35-4fc6712e38ee", resourceCulture);
            }
        }
        
        internal static string _481f9c2a_689a_4157_a692_247e67a83d67 {
            get {
                return ResourceManager.GetString("481f9c2a-689a-4157-a692-247e67a83d67", resourceCulture);
            }
        }
        
        internal static string _48222b81_974a_43f1_864e_e7f857ce6002 {
            get {
                return ResourceManager.GetString("48222b81-974a-43f1-864e-e7f857ce6002", resourceCulture);
            }
        }
        
        internal static string _482341fe_4820_445a_b24a_8193504fe285 {
            get {
                return ResourceManager.GetString("482341fe-4820-445a-b24a-8193504fe285", resourceCulture);
            }
        }
        
        internal static string _4830caad_61dc_4b21_a075_4c5d4eeedf7f {
            get {
                return ResourceManager.GetString("4830caad-61dc-4b21-a075-4c5d4eeedf7f", resourceCulture);
            }
        }
        
        internal static string _483b556b_6db3_40b8_871a_1d70535c3ec9 {
            get {
                return ResourceManager.GetString("483b556b-6db3-40b8-871a-1d70535c3ec9", resourceCulture);
            }
        }
        
        internal static string _4842b7e0_5e4f_4964_be4b_9921d560a3a2 {
            get {
                return ResourceManager.GetString("4842b7e0-5e4f-4964-be4b-9921d560a3a2", resourceCulture);
            }
        }
        
        internal static string _484d3ad2_7651_46a4_be0c_8160bd1db240 {
            get {
                return ResourceManager.GetString("484d3ad2-7651-46a4-be0c-8160bd1db240", resourceCulture);
            }
        }
        
        internal static string _48516c9a_ec4d_43bd_8c22_20ee21b4b4b6 {
            get {
                return ResourceManager.GetString("48516c9a-ec4d-43bd-8c22-20ee21b4b4b6", resourceCulture);
            }
        }
        
        internal static string _48581a68_2eec_4f31_8654_60ce3a2b4d4e {
            get {
                return ResourceManager.GetString("48581a68-2eec-4f31-8654-60ce3a2b4d4e", resourceCulture);
            }
        }
        
        internal static string _486ffbf3_8ddf_4940_a41e_eb1d320bda0a {
            get {
                return ResourceManager.GetString("486ffbf3-8ddf-4940-a41e-eb1d320bda0a", resourceCulture);
            }
        }
        
        internal static string _4874333d_ac1f_4183_ac83_a0b8935cf72e {
            get {
                return ResourceManager.GetString("4874333d-ac1f-4183-ac83-a0b8935cf72e", resourceCulture);
            }
        }
        
        internal static string _487a8c5a_4b58_4134_8d1f_1184bc0b0148 {
            get {
                return ResourceManager.GetString("487a8c5a-4b58-4134-8d1f-1184bc0b0148", resourceCulture);
            }
        }
        
        internal static string _48826a56_8102_4b08_a6c0_d6b117e30360 {
            get {
                return ResourceManager.GetString("48826a56-8102-4b08-a6c0-d6b117e30360", resourceCulture);
            }
        }
        
        internal static string _4897847a_f8b4_4bb3_8a3e_2607025e089b {
            get {
                return ResourceManager.GetString("4897847a-f8b4-4bb3-8a3e-2607025e089b", resourceCulture);
            }
        }
        
        internal static string _48982450_72e3_4a8e_9059_d97cdc40c29c {
            get {
                return ResourceManager.GetString("48982450-72e3-4a8e-9059-d97cdc40c29c", resourceCulture);
            }
        }
        
        internal static string _48a769d1_82f3_42f7_8124_50bfe4af29f9 {
            get {
                return ResourceManager.GetString("48a769d1-82f3-42f7-8124-50bfe4af29f9", resourceCulture);
            }
        }
        
        internal static string _48b938af_291a_4184_bba4_eaa523bec9ed {
            get {
                return ResourceManager.GetString("48b938af-291a-4184-bba4-eaa523bec9ed", resourceCulture);
            }
        }
        
        internal static string _48c884d2_9f94_4f4d_9b3c_d873ef398335 {
            get {
                return ResourceManager.GetString("48c884d2-9f94-4f4d-9b3c-d873ef398335", resourceCulture);
            }
        }
        
        internal static string _48d00ebe_0b6a_465e_bc65_41c52c5b82ea {
            get {
                return ResourceManager.GetString("48d00ebe-0b6a-465e-bc65-41c52c5b82ea", resourceCulture);
            }
        }
        
        internal static string _48d03058_ac62_4c58_97fe_6ebaf8160a74 {
            get {
                return ResourceManager.GetString("48d03058-ac62-4c58-97fe-6ebaf8160a74", resourceCulture);
            }
        }
        
        internal static string _48d29093_a8b6_469b_89b6_2166861969ed {
            get {
                return ResourceManager.GetString("48d29093-a8b6-469b-89b6-2166861969ed", resourceCulture);
            }
        }
        
        internal static string _48d29bd8_c3ad_43dc_bec6_289055e25761 {
            get {
                return ResourceManager.GetString("48d29bd8-c3ad-43dc-bec6-289055e25761", resourceCulture);
            }
        }
        
        internal static string _48e56447_6ebc_4812_83a1_fca518182dc3 {
            get {
                return ResourceManager.GetString("48e56447-6ebc-4812-83a1-fca518182dc3", resourceCulture);
            }
        }
        
        internal static string _48e77464_2983_461d_b61f_14c364cb49ed {
            get {
                return ResourceManager.GetString("48e77464-2983-461d-b61f-14c364cb49ed", resourceCulture);
            }
        }
        
        internal static string _48f0ac02_0fbe_496d_a533_734e9cfbd151 {
            get {
                return ResourceManager.GetString("48f0ac02-0fbe-496d-a533-734e9cfbd151", resourceCulture);
            }
        }
        
        internal static string _48f82b3a_4685_4a38_9603_25effe643754 {
            get {
                return ResourceManager.GetString("48f82b3a-4685-4a38-9603-25effe643754", resourceCulture);
            }
        }
        
        internal static string _48facec3_79d3_4fc8_b168_d481f0d88fe8 {
            get {
                return ResourceManager.GetString("48facec3-79d3-4fc8-b168-d481f0d88fe8", resourceCulture);
            }
        }
        
        internal static string _490a29bc_7df1_4f33_94f1_8e45b62b3d5a {
            get {
                return ResourceManager.GetString("490a29bc-7df1-4f33-94f1-8e45b62b3d5a", resourceCulture);
            }
        }
        
        internal static string _491284ce_f231_4f25_b85b_e0cee6979031 {
            get {
                return ResourceManager.GetString("491284ce-f231-4f25-b85b-e0cee6979031", resourceCulture);
            }
        }
        
        internal static string _4914f1ed_c400_4f24_9888_412fa3e1434e {
            get {
                return ResourceManager.GetString("4914f1ed-c400-4f24-9888-412fa3e1434e", resourceCulture);
            }
        }
        
        internal static string _4914f469_67a3_4691_947e_c5163e53bcf8 {
            get {
                return ResourceManager.GetString("4914f469-67a3-4691-947e-c5163e53bcf8", resourceCulture);
            }
        }
        
        internal static string _491f5fa9_360d_4248_b334_f2bde6001ced {
            get {
                return ResourceManager.GetString("491f5fa9-360d-4248-b334-f2bde6001ced", resourceCulture);
            }
        }
        
        internal static string _492bf8ad_2754_4b1a_892d_79b55f9250d7 {
            get {
                return ResourceManager.GetString("492bf8ad-2754-4b1a-892d-79b55f9250d7", resourceCulture);
            }
        }
        
        internal static string _49433d8e_3fe9_4f0d_9b7b_54059d303629 {
            get {
                return ResourceManager.GetString("49433d8e-3fe9-4f0d-9b7b-54059d303629", resourceCulture);
            }
        }
        
        internal static string _4945a954_dfff_4a21_8c2a_d66b19572a30 {
            get {
                return ResourceManager.GetString("4945a954-dfff-4a21-8c2a-d66b19572a30", resourceCulture);
            }
        }
        
        internal static string _4961a79c_f2f6_4ab8_9e1a_4569f2e294c7 {
            get {
                return ResourceManager.GetString("4961a79c-f2f6-4ab8-9e1a-4569f2e294c7", resourceCulture);
            }
        }
        
        internal static string _4962adc7_9642_4d65_b63b_ce4964f79ce7 {
            get {
                return ResourceManager.GetString("4962adc7-9642-4d65-b63b-ce4964f79ce7", resourceCulture);
            }
        }
        
        internal static string _49633555_1778_403e_96b5_a47ac0bdb9e6 {
            get {
                return ResourceManager.GetString("49633555-1778-403e-96b5-a47ac0bdb9e6", resourceCulture);
            }
        }
        
        internal static string _4963e406_47a5_4fe9_b3ee_19ae117eb03a {
            get {
                return ResourceManager.GetString("4963e406-47a5-4fe9-b3ee-19ae117eb03a", resourceCulture);
            }
        }
        
        internal static string _49644a5b_570f_46ed_96b1_027524c7c0ea {
            get {
                return ResourceManager.GetString("49644a5b-570f-46ed-96b1-027524c7c0ea", resourceCulture);
            }
        }
    }
}
