namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _1a297c35_9a2e_4318_bc59_59df06c2beb2 {
            get {
                return ResourceManager.GetString("1a297c35-9a2e-4318-bc59-59df06c2beb2", resourceCulture);
            }
        }
        
        internal static string _1a2da101_e242_4057_8cd2_f7c76df9118d {
            get {
                return ResourceManager.GetString("1a2da101-e242-4057-8cd2-f7c76df9118d", resourceCulture);
            }
        }
        
        internal static string _1a2e4a85_d7c3_4c87_8db2_1b7ae8b62e96 {
            get {
                return ResourceManager.GetString("1a2e4a85-d7c3-4c87-8db2-1b7ae8b62e96", resourceCulture);
            }
        }
        
        internal static string _1a342204_a409_4943_9215_8088d70b6daa {
            get {
                return ResourceManager.GetString("1a342204-a409-4943-9215-8088d70b6daa", resourceCulture);
            }
        }
        
        internal static string _1a3563d5_5bfb_438f_9ba8_5abe9af7541a {
            get {
                return ResourceManager.GetString("1a3563d5-5bfb-438f-9ba8-5abe9af7541a", resourceCulture);
            }
        }
        
        internal static string _1a375b9e_356f_410b_a4ee_f59453a37f73 {
            get {
                return ResourceManager.GetString("1a375b9e-356f-410b-a4ee-f59453a37f73", resourceCulture);
            }
        }
        
        internal static string _1a3acb91_95bb_4f6c_aa2e_6f3c14c1e366 {
            get {
                return ResourceManager.GetString("1a3acb91-95bb-4f6c-aa2e-6f3c14c1e366", resourceCulture);
            }
        }
        
        internal static string _1a43211e_37df_4417_9612_f0b522177451 {
            get {
                return ResourceManager.GetString("1a43211e-37df-4417-9612-f0b522177451", resourceCulture);
            }
        }
        
        internal static string _1a55e76e_2f25_4281_855c_b692268766b5 {
            get {
                return ResourceManager.GetString("1a55e76e-2f25-4281-855c-b692268766b5", resourceCulture);
            }
        }
        
        internal static string _1a56fe4e_d9b9_438d_91fa_3543993d0961 {
            get {
                return ResourceManager.GetString("1a56fe4e-d9b9-438d-91fa-3543993d0961", resourceCulture);
            }
        }
        
        internal static string _1a5af0c2_5498_4ae9_9f37_4de8e394fa4f {
            get {
                return ResourceManager.GetString("1a5af0c2-5498-4ae9-9f37-4de8e394fa4f", resourceCulture);
            }
        }
        
        internal static string _1a607826_c053_4619_a29d_4757919af7d8 {
            get {
                return ResourceManager.GetString("1a607826-c053-4619-a29d-4757919af7d8", resourceCulture);
            }
        }
        
        internal static string _1a6b7a96_d5ce_4038_ad27_64e03200152d {
            get {
                return ResourceManager.GetString("1a6b7a96-d5ce-4038-ad27-64e03200152d", resourceCulture);
            }
        }
        
        internal static string _1a6e61a7_e860_4fb0_88ff_d3f906489295 {
            get {
                return ResourceManager.GetString("1a6e61a7-e860-4fb0-88ff-d3f906489295", resourceCulture);
            }
        }
        
        internal static string _1a7e45fa_e6f5_42f0_bf4a_5a738c950608 {
            get {
                return ResourceManager.GetString("1a7e45fa-e6f5-42f0-bf4a-5a738c950608", resourceCulture);
            }
        }
        
        internal static string _1a7e99b5_6c4b_49e2_8131_bedd3287c410 {
            get {
                return ResourceManager.GetString("1a7e99b5-6c4b-49e2-8131-bedd3287c410", resourceCulture);
            }
        }
        
        internal static string _1a7f3442_844a_40c2_9f91_0aa7dc225baf {
            get {
                return ResourceManager.GetString("1a7f3442-844a-40c2-9f91-0aa7dc225baf", resourceCulture);
            }
        }
        
        internal static string _1a854620_778a_4b5e_a2c3_b4f98c138240 {
            get {
                return ResourceManager.GetString("1a854620-778a-4b5e-a2c3-b4f98c138240", resourceCulture);
            }
        }
        
        internal static string _1a8b85f0_3b0c_4c37_87db_3849b669e725 {
            get {
                return ResourceManager.GetString("1a8b85f0-3b0c-4c37-87db-3849b669e725", resourceCulture);
            }
        }
        
        internal static string _1a8df6c9_3189_4a37_983b_da6e27a41307 {
            get {
                return ResourceManager.GetString("1a8df6c9-3189-4a37-983b-da6e27a41307", resourceCulture);
            }
        }
        
        internal static string _1a930220_41e8_446d_9376_5447e9766c4d {
            get {
                return ResourceManager.GetString("1a930220-41e8-446d-9376-5447e9766c4d", resourceCulture);
            }
        }
        
        internal static string _1aa02649_6cc7_494e_81de_91dbd165bf0a {
            get {
                return ResourceManager.GetString("1aa02649-6cc7-494e-81de-91dbd165bf0a", resourceCulture);
            }
        }
        
        internal static string _1aa09d85_0dbd_437c_be4e_fd0f7915876b {
            get {
                return ResourceManager.GetString("1aa09d85-0dbd-437c-be4e-fd0f7915876b", resourceCulture);
            }
        }
        
        internal static string _1aa0bb7b_024e_4ca2_adf0_57bdd7aa16c6 {
            get {
                return ResourceManager.GetString("1aa0bb7b-024e-4ca2-adf0-57bdd7aa16c6", resourceCulture);
            }
        }
        
        internal static string _1aad338e_1fa3_45a2_8724_fb34f57ac420 {
            get {
                return ResourceManager.GetString("1aad338e-1fa3-45a2-8724-fb34f57ac420", resourceCulture);
            }
        }
        
        internal static string _1ab1394d_7863_44c8_ab23_d4131d0e2b4f {
            get {
                return ResourceManager.GetString("1ab1394d-7863-44c8-ab23-d4131d0e2b4f", resourceCulture);
            }
        }
        
        internal static string _1ab20e04_4cae_4bb1_83fe_810e74659b9d {
            get {
                return ResourceManager.GetString("1ab20e04-4cae-4bb1-83fe-810e74659b9d", resourceCulture);
            }
        }
        
        internal static string _1ab74325_bee7_4849_8048_40e13eb52474 {
            get {
                return ResourceManager.GetString("1ab74325-bee7-4849-8048-40e13eb52474", resourceCulture);
            }
        }
        
        internal static string _1ab7490a_2162_4fdb_befe_8ada8eaa4e4d {
            get {
                return ResourceManager.GetString("1ab7490a-2162-4fdb-befe-8ada8eaa4e4d", resourceCulture);
            }
        }
        
        internal static string _1ac11ace_68a8_4897_a982_2287ce76becf {
            get {
                return ResourceManager.GetString("1ac11ace-68a8-4897-a982-2287ce76becf", resourceCulture);
            }
        }
        
        internal static string _1ac5e21f_fee8_40cf_bc8c_c98b1a61ce81 {
            get {
                return ResourceManager.GetString("1ac5e21f-fee8-40cf-bc8c-c98b1a61ce81", resourceCulture);
            }
        }
        
        internal static string _1ad059e5_add1_42a1_9c14_bcfef059b512 {
            get {
                return ResourceManager.GetString("1ad059e5-add1-42a1-9c14-bcfef059b512", resourceCulture);
            }
        }
        
        internal static string _1ad99716_3df1_4c7d_99af_0ef093f6f195 {
            get {
                return ResourceManager.GetString("1ad99716-3df1-4c7d-99af-0ef093f6f195", resourceCulture);
            }
        }
        
        internal static string _1added48_7636_49ab_b82d_a010d5033c2e {
            get {
                return ResourceManager.GetString("1added48-7636-49ab-b82d-a010d5033c2e", resourceCulture);
            }
        }
        
        internal static string _1ae480b2_69cc_4d8d_b6ef_cc8cb9abefbd {
            get {
                return ResourceManager.GetString("1ae480b2-69cc-4d8d-b6ef-cc8cb9abefbd", resourceCulture);
            }
        }
        
        internal static string _1aef550a_db1f_4349_b447_952d5d2ba541 {
            get {
                return ResourceManager.GetString("1aef550a-db1f-4349-b447-952d5d2ba541", resourceCulture);
            }
        }
        
        internal static string _1af83c9f_ea62_4c81_aea5_fa4bd322f7a3 {
            get {
                return ResourceManager.GetString("1af83c9f-ea62-4c81-aea5-fa4bd322f7a3", resourceCulture);
            }
        }
        
        internal static string _1afff231_eb50_410b_8e7e_e5756d896ae5 {
            get {
                return ResourceManager.GetString("1afff231-eb50-410b-8e7e-e5756d896ae5", resourceCulture);
            }
        }
        
        internal static string _1b001440_d558_44b9_aa94_6154c52c3ea6 {
            get {
                return ResourceManager.GetString("1b001440-d558-44b9-aa94-6154c52c3ea6", resourceCulture);
            }
        }
        
        internal static string _1b01c6de_f245_4972_b2e4_b35ed4f19b2c {
            get {
                return ResourceManager.GetString("1b01c6de-f245-4972-b2e4-b35ed4f19b2c", resourceCulture);
            }
        }
        
        internal static string _1b026c9d_18d6_4fa2_838d_699d4879748b {
            get {
                return ResourceManager.GetString("1b026c9d-18d6-4fa2-838d-699d4879748b", resourceCulture);
            }
        }
        
        internal static string _1b145395_b470_4c51_a18a_9943826080cf {
            get {
                return ResourceManager.GetString("1b145395-b470-4c51-a18a-9943826080cf", resourceCulture);
            }
        }
        
        internal static string _1b2a28c1_cd17_4f8f_825d_1f8420064347 {
            get {
                return ResourceManager.GetString("1b2a28c1-cd17-4f8f-825d-1f8420064347", resourceCulture);
            }
        }
        
        internal static string _1b2c1bfe_bca5_4e7f_a36e_961d25b0bd6d {
            get {
                return ResourceManager.GetString("1b2c1bfe-bca5-4e7f-a36e-961d25b0bd6d", resourceCulture);
            }
        }
        
        internal static string _1b2eb17f_96c8_4c73_aa63_afa24322a66e {
            get {
                return ResourceManager.GetString("1b2eb17f-96c8-4c73-aa63-afa24322a66e", resourceCulture);
            }
        }
        
        internal static string _1b3a78d5_6d33_4272_ba3f_35fd78f9020f {
            get {
                return ResourceManager.GetString("1b3a78d5-6d33-4272-ba3f-35fd78f9020f", resourceCulture);
            }
        }
        
        internal static string _1b4bff10_efc8_4d6a_bb06_664c48df980f {
            get {
                return ResourceManager.GetString("1b4bff10-efc8-4d6a-bb06-664c48df980f", resourceCulture);
            }
        }
        
        internal static string _1b4d4424_06c7_4104_9481_594a6268c270 {
            get {
                return ResourceManager.GetString("1b4d4424-06c7-4104-9481-594a6268c270", resourceCulture);
            }
        }
        
        internal static string _1b51ec6b_5fb7_46be_9cb8_4e6d09872756 {
            get {
                return ResourceManager.GetString("1b51ec6b-5fb7-46be-9cb8-4e6d09872756", resourceCulture);
            }
        }
        
        internal static string _1b52efe2_ef3b_4f19_abdc_a02eb4d69342 {
            get {
                return ResourceManager.GetString("1b52efe2-ef3b-4f19-abdc-a02eb4d69342", resourceCulture);
            }
        }
        
        internal static string _1b53a870_42da_44f9_b9c8_9f84d1595bf3 {
            get {
                return ResourceManager.GetString("1b53a870-42da-44f9-b9c8-9f84d1595bf3", resourceCulture);
            }
        }
        
        internal static string _1b5d98d5_9052_491e_b098_047b0d6f8a42 {
            get {
                return ResourceManager.GetString("1b5d98d5-9052-491e-b098-047b0d6f8a42", resourceCulture);
            }
        }
        
        internal static string _1b64c044_9eee_481f_aa95_eb7006ac4356 {
            get {
                return ResourceManager.GetString("1b64c044-9eee-481f-aa95-eb7006ac4356", resourceCulture);
            }
        }
        
        internal static string _1b6a1b6d_30ed_415f_bb1c_3d25651f79c2 {
            get {
                return ResourceManager.GetString("1b6a1b6d-30ed-415f-bb1c-3d25651f79c2", resourceCulture);
            }
        }
        
        internal static string _1b7965e1_1e6e_4dd5_896d_09f2fe8ef1e8 {
            get {
                return ResourceManager.GetString("1b7965e1-1e6e-4dd5-896d-09f2fe8ef1e8", resourceCulture);
            }
        }
        
        internal static string _1b7a5371_a29b_4b41_98cb_e356e5d46380 {
            get {
                return ResourceManager.GetString("1b7a5371-a29b-4b41-98cb-e356e5d46380", resourceCulture);
            }
        }
        
        internal static string _1b8095b9_7c3a_4006_95fd_60676a709b72 {
            get {
                return ResourceManager.GetString("1b8095b9-7c3a-4006-95fd-60676a709b72", resourceCulture);
            }
        }
        
        internal static string _1b834ea9_ec03_417e_b4dd_29549b531ea9 {
            get {
                return ResourceManager.GetString("1b834ea9-ec03-417e-b4dd-29549b531ea9", resourceCulture);
            }
        }
        
        internal static string _1b8eeb34_132b_4617_ad81_b84ca3d47ce8 {
            get {
                return ResourceManager.GetString("1b8eeb34-132b-4617-ad81-b84ca3d47ce8", resourceCulture);
            }
        }
        
        internal static string _1b8ffda9_1bde_43a4_9b05_8190dd24ad8c {
            get {
                return ResourceManager.GetString("1b8ffda9-1bde-43a4-9b05-8190dd24ad8c", resourceCulture);
            }
        }
        
        internal static string _1b970310_c812_442d_882e_cba0bbf36b42 {
            get {
                return ResourceManager.GetString("1b970310-c812-442d-882e-cba0bbf36b42", resourceCulture);
            }
        }
        
        internal static string _1b9a2858_5147_4bb2_b0b0_9ed0aa81db38 {
            get {
                return ResourceManager.GetString("1b9a2858-5147-4bb2-b0b0-9ed0aa81db38", resourceCulture);
            }
        }
        
        internal static string _1b9a3c16_5324_4562_a87c_4ece4e5c0e56 {
            get {
                return ResourceManager.GetString("1b9a3c16-5324-4562-a87c-4ece4e5c0e56", resourceCulture);
            }
        }
        
        internal static string _1b9ab02a_00f1_4523_870d_fd0962a0b3fa {
            get {
                return ResourceManager.GetString("1b9ab02a-00f1-4523-870d-fd0962a0b3fa", resourceCulture);
            }
        }
        
        internal static string _1b9c72dc_b972_40f6_9998_860d9a7503ba {
            get {
                return ResourceManager.GetString("1b9c72dc-b972-40f6-9998-860d9a7503ba", resourceCulture);
            }
        }
        
        internal static string _1ba8da9c_f162_47a2_bdf2_ae1ac8b04fd0 {
            get {
                return ResourceManager.GetString("1ba8da9c-f162-47a2-bdf2-ae1ac8b04fd0", resourceCulture);
            }
        }
        
        internal static string _1bb69190_f45a_4ee8_9b30_ff18dce563f3 {
            get {
                return ResourceManager.GetString("1bb69190-f45a-4ee8-9b30-ff18dce563f3", resourceCulture);
            }
        }
        
        internal static string _1bc1879d_36c1_4495_a89a_5ff621efc114 {
            get {
                return ResourceManager.GetString("1bc1879d-36c1-4495-a89a-5ff621efc114", resourceCulture);
            }
        }
        
        internal static string _1bc3eab2_a6f5_4c1b_8c1d_6f019c86a819 {
            get {
                return ResourceManager.GetString("1bc3eab2-a6f5-4c1b-8c1d-6f019c86a819", resourceCulture);
            }
        }
        
        internal static string _1bc75634_8909_4546_9b28_058010cdbd37 {
            get {
                return ResourceManager.GetString("1bc75634-8909-4546-9b28-058010cdbd37", resourceCulture);
            }
        }
        
        internal static string _1bca4440_29a9_4074_99e7_c04b9314cd7a {
            get {
                return ResourceManager.GetString("1bca4440-29a9-4074-99e7-c04b9314cd7a", resourceCulture);
            }
        }
        
        internal static string _1bcece81_6f9b_466f_bae5_33025b3a70b7 {
            get {
                return ResourceManager.GetString("1bcece81-6f9b-466f-bae5-33025b3a70b7", resourceCulture);
            }
        }
        
        internal static string _1bcf7e4d_c9da_409a_b331_55948806c469 {
            get {
                return ResourceManager.GetString("1bcf7e4d-c9da-409a-b331-55948806c469", resourceCulture);
            }
        }
        
        internal static string _1bdc9000_4fbd_4004_9935_4462314b3be1 {
            get {
                return ResourceManager.GetString("1bdc9000-4fbd-4004-9935-4462314b3be1", resourceCulture);
            }
        }
        
        internal static string _1bdd002a_6971_42ca_ae4a_9e4344f2a0ab {
            get {
                return ResourceManager.GetString("1bdd002a-6971-42ca-ae4a-9e4344f2a0ab", resourceCulture);
            }
        }
        
        internal static string _1bf4d2b3_869e_42be_9d6a_4fea7c7cce21 {
            get {
                return ResourceManager.GetString("1bf4d2b3-869e-42be-9d6a-4fea7c7cce21", resourceCulture);
            }
        }
        
        internal static string _1c08ab52_31fc_416a_8f8f_48702ba5a8b9 {
            get {
                return ResourceManager.GetString("1c08ab52-31fc-416a-8f8f-48702ba5a8b9", resourceCulture);
            }
        }
        
        internal static string _1c0dc6bb_de31_4cf2_8362_867127541e05 {
            get {
                return ResourceManager.GetString("1c0dc6bb-de31-4cf2-8362-867127541e05", resourceCulture);
            }
        }
        
        internal static string _1c11a08d_eff2_4399_b47c_df66c5e5e583 {
            get {
                return ResourceManager.GetString("1c11a08d-eff2-4399-b47c-df66c5e5e583", resourceCulture);
            }
        }
        
        internal static string _1c13501c_1459_4bdf_9c72_9188f60aa8fb {
            get {
                return ResourceManager.GetString("1c13501c-1459-4bdf-9c72-9188f60aa8fb", resourceCulture);
            }
        }
        
        internal static string _1c1c8ba7_febe_44e3_b2b8_959f00b9f72f {
            get {
                return ResourceManager.GetString("1c1c8ba7-febe-44e3-b2b8-959f00b9f72f", resourceCulture);
            }
        }
        
        internal static string _1c244dec_dc0b_45e7_91e1_8cb57341be4f {
            get {
                return ResourceManager.GetString("1c244dec-dc0b-45e7-91e1-8cb57341be4f", resourceCulture);
            }
        }
        
        internal static string _1c2899c6_fe42_4f20_9855_9757c417db98 {
            get {
                return ResourceManager.GetString("1c2899c6-fe42-4f20-9855-9757c417db98", resourceCulture);
            }
        }
        
        internal static string _1c317920_e524_4d05_b732_91bb0944dccf {
            get {
                return ResourceManager.GetString("1c317920-e524-4d05-b732-91bb0944dccf", resourceCulture);
            }
        }
        
        internal static string _1c3435bb_f73d_4f7f_8b9b_29ce412c93c5 {
            get {
                return ResourceManager.GetString("1c3435bb-f73d-4f7f-8b9b-29ce412c93c5", resourceCulture);
            }
        }
        
        internal static string _1c346e7d_5afc_409d_a061_f884cbe34385 {
            get {
                return ResourceManager.GetString("1c346e7d-5afc-409d-a061-f884cbe34385", resourceCulture);
            }
        }
        
        internal static string _1c3fa2e0_4177_4027_b05f_8788e1496aa0 {
            get {
                return ResourceManager.GetString("1c3fa2e0-4177-4027-b05f-8788e1496aa0", resourceCulture);
            }
        }
        
        internal static string _1c3faeb6_d394_48e5_b674_36f7fa2cae1e {
            get {
                return ResourceManager.GetString("1c3faeb6-d394-48e5-b674-36f7fa2cae1e", resourceCulture);
            }
        }
        
        internal static string _1c4049e8_c1af_4e76_9afa_3e1d985b4a7d {
            get {
                return ResourceManager.GetString("1c4049e8-c1af-4e76-9afa-3e1d985b4a7d", resourceCulture);
            }
        }
        
        internal static string _1c4a38b4_786d_42a5_9055_bf9b5c139acf {
            get {
                return ResourceManager.GetString("1c4a38b4-786d-42a5-9055-bf9b5c139acf", resourceCulture);
            }
        }
        
        internal static string _1c4f84ee_6ec7_44a7_a077_d68dde9d278d {
            get {
                return ResourceManager.GetString("1c4f84ee-6ec7-44a7-a077-d68dde9d278d", resourceCulture);
            }
        }
        
        internal static string _1c5ff2ae_7313_4df3_9df6_305ae3221265 {
            get {
                return ResourceManager.GetString("1c5ff2ae-7313-4df3-9df6-305ae3221265", resourceCulture);
            }
        }
        
        internal static string _1c62b452_4571_4918_8956_d63b0c6e21dd {
            get {
                return ResourceManager.GetString("1c62b452-4571-4918-8956-d63b0c6e21dd", resourceCulture);
            }
        }
        
        internal static string _1c639d96_b65a_4dc8_89bd_edc4274dcb60 {
            get {
                return ResourceManager.GetString("1c639d96-b65a-4dc8-89bd-edc4274dcb60", resourceCulture);
            }
        }
        
        internal static string _1c645ec2_3636_40c4_9932_3c8de28a39db {
            get {
                return ResourceManager.GetString("1c645ec2-3636-40c4-9932-3c8de28a39db", resourceCulture);
            }
        }
        
        internal static string _1c664135_062a_472e_83e8_c12c3cd53d1f {
            get {
                return ResourceManager.GetString("1c664135-062a-472e-83e8-c12c3cd53d1f", resourceCulture);
            }
        }
        
        internal static string _1c7202f9_9466_42d2_b49d_2089d7e484ed {
            get {
                return ResourceManager.GetString("1c7202f9-9466-42d2-b49d-2089d7e484ed", resourceCulture);
            }
        }
        
        internal static string _1c751d89_317d_43d1_bec1_226a6ddf4e0f {
            get {
                return ResourceManager.GetString("1c751d89-317d-43d1-bec1-226a6ddf4e0f", resourceCulture);
            }
        }
        
        internal static string _1c7955c3_c46d_4727_a3a6_6540f4afc627 {
            get {
                return ResourceManager.GetString("1c7955c3-c46d-4727-a3a6-6540f4afc627", resourceCulture);
            }
        }
        
        internal static string _1c7f229a_7772_4345_ad9a_c3a6d1204e26 {
            get {
                return ResourceManager.GetString("1c7f229a-7772-4345-ad9a-c3a6d1204e26", resourceCulture);
            }
        }
        
        internal static string _1c856ceb_591d_426d_b88e_b1059c39d554 {
            get {
                return ResourceManager.GetString("1c856ceb-591d-426d-b88e-b1059c39d554", resourceCulture);
            }
        }
        
        internal static string _1c8b144d_d460_49c8_b1ce_647e45269e16 {
            get {
                return ResourceManager.GetString("1c8b144d-d460-49c8-b1ce-647e45269e16", resourceCulture);
            }
        }
        
        internal static string _1c97defb_cede_4d93_856c_43148d3f88ab {
            get {
                return ResourceManager.GetString("1c97defb-cede-4d93-856c-43148d3f88ab", resourceCulture);
            }
        }
        
        internal static string _1cae8981_6243_4062_a056_cae90de3a0be {
            get {
                return ResourceManager.GetString("1cae8981-6243-4062-a056-cae90de3a0be", resourceCulture);
            }
        }
        
        internal static string _1cb52ac9_0574_4991_b773_03fadb937bfc {
            get {
                return ResourceManager.GetString("1cb52ac9-0574-4991-b773-03fadb937bfc", resourceCulture);
            }
        }
        
        internal static string _1cb650d7_bb42_4ef9_ac27_ee755c8cf960 {
            get {
                return ResourceManager.GetString("1cb650d7-bb42-4ef9-ac27-ee755c8cf960", resourceCulture);
            }
        }
        
        internal static string _1cb8644b_527d_443b_b4c5_681614c57984 {
            get {
                return ResourceManager.GetString("1cb8644b-527d-443b-b4c5-681614c57984", resourceCulture);
            }
        }
        
        internal static string _1cbc5405_8d16_4030_b75b_e0711c9475f3 {
            get {
                return ResourceManager.GetString("1cbc5405-8d16-4030-b75b-e0711c9475f3", resourceCulture);
            }
        }
        
        internal static string _1cbe1198_966a_414e_9732_08dc2bb6a49b {
            get {
                return ResourceManager.GetString("1cbe1198-966a-414e-9732-08dc2bb6a49b", resourceCulture);
            }
        }
        
        internal static string _1cd0e571_1914_4e4c_b794_23e09937663e {
            get {
                return ResourceManager.GetString("1cd0e571-1914-4e4c-b794-23e09937663e", resourceCulture);
            }
        }
        
        internal static string _1cd46471_74ca_409c_bbcc_a9f7f58ca7e1 {
            get {
                return ResourceManager.GetString("1cd46471-74ca-409c-bbcc-a9f7f58ca7e1", resourceCulture);
            }
        }
        
        internal static string _1cdcbbf8_ef71_4863_8316_b4ac06f43892 {
            get {
                return ResourceManager.GetString("1cdcbbf8-ef71-4863-8316-b4ac06f43892", resourceCulture);
            }
        }
        
        internal static string _1ce07efc_92da_44b0_ba73_e5c74d11907d {
            get {
                return ResourceManager.GetString("1ce07efc-92da-44b0-ba73-e5c74d11907d", resourceCulture);
            }
        }
        
        internal static string _1ce91a30_c415_4ac9_a849_c2ead4e1ccbe {
            get {
                return ResourceManager.GetString("1ce91a30-c415-4ac9-a849-c2ead4e1ccbe", resourceCulture);
            }
        }
        
        internal static string _1cf0f446_561d_4252_beb2_316d065da8a3 {
            get {
                return ResourceManager.GetString("1cf0f446-561d-4252-beb2-316d065da8a3", resourceCulture);
            }
        }
        
        internal static string _1cf5a633_3e95_4a99_8e2e_9d2df8c2e651 {
            get {
                return ResourceManager.GetString("1cf5a633-3e95-4a99-8e2e-9d2df8c2e651", resourceCulture);
            }
        }
        
        internal static string _1cfc9992_a13a_4204_9b79_ab1d6cf7a6d5 {
            get {
                return ResourceManager.GetString("1cfc9992-a13a-4204-9b79-ab1d6cf7a6d5", resourceCulture);
            }
        }
        
        internal static string _1cfd45a1_fd60_43f0_af99_7405c566413b {
            get {
                return ResourceManager.GetString("1cfd45a1-fd60-43f0-af99-7405c566413b", resourceCulture);
            }
        }
        
        internal static string _1d037b56_40c0_475b_a0ae_ea1d200ad57d {
            get {
                return ResourceManager.GetString("1d037b56-40c0-475b-a0ae-ea1d200ad57d", resourceCulture);
            }
        }
        
        internal static string _1d0462df_a386_41fd_891e_c5b115954cc3 {
            get {
                return ResourceManager.GetString("1d0462df-a386-41fd-891e-c5b115954cc3", resourceCulture);
            }
        }
        
        internal static string _1d124034_40da_48ab_b2b8_ff1b30caf15a {
            get {
                return ResourceManager.GetString("1d124034-40da-48ab-b2b8-ff1b30caf15a", resourceCulture);
            }
        }
        
        internal static string _1d190ae0_e6a2_4455_aa50_fbc554621e6f {
            get {
                return ResourceManager.GetString("1d190ae0-e6a2-4455-aa50-fbc554621e6f", resourceCulture);
            }
        }
        
        internal static string _1d1e81c8_fb2a_41f1_a41d_81e0430b1cec {
            get {
                return ResourceManager.GetString("1d1e81c8-fb2a-41f1-a41d-81e0430b1cec", resourceCulture);
            }
        }
        
        internal static string _1d2a9489_3c54_4e29_8e32_76fbb3c0e2b2 {
            get {
                return ResourceManager.GetString("1d2a9489-3c54-4e29-8e32-76fbb3c0e2b2", resourceCulture);
            }
        }
        
        internal static string _1d31105a_6d87_405c_adec_b581759b4e64 {
            get {
                return ResourceManager.GetString("1d31105a-6d87-405c-adec-b581759b4e64", resourceCulture);
            }
        }
        
        internal static string _1d351110_dd05_4b7a_8943_d329c4b79d5d {
            get {
                return ResourceManager.GetString("1d351110-dd05-4b7a-8943-d329c4b79d5d", resourceCulture);
            }
        }
        
        internal static string _1d37af09_71be_4bc5_8401_90e93fa89302 {
            get {
                return ResourceManager.GetString("1d37af09-71be-4bc5-8401-90e93fa89302", resourceCulture);
            }
        }
        
        internal static string _1d3a722d_282c_4a7b_a0fb_59a8286d4a46 {
            get {
                return ResourceManager.GetString("1d3a722d-282c-4a7b-a0fb-59a8286d4a46", resourceCulture);
            }
        }
        
        internal static string _1d3c9133_1290_4c8d_9799_5f39ef58179a {
            get {
                return ResourceManager.GetString("1d3c9133-1290-4c8d-9799-5f39ef58179a", resourceCulture);
            }
        }
        
        internal static string _1d48eabb_0635_406e_9be3_94ae332ba660 {
            get {
                return ResourceManager.GetString("1d48eabb-0635-406e-9be3-94ae332ba660", resourceCulture);
            }
        }
        
        internal static string _1d5812e1_6e10_4949_a149_4dd4bddcc7e2 {
            get {
                return ResourceManager.GetString("1d5812e1-6e10-4949-a149-4dd4bddcc7e2", resourceCulture);
            }
        }
        
        internal static string _1d5c0f88_d89f_4f24_b6a6_d568001b6d47 {
            get {
                return ResourceManager.GetString("1d5c0f88-d89f-4f24-b6a6-d568001b6d47", resourceCulture);
            }
        }
        
        internal static string _1d5c3f02_ba3b_4f61_9c9d_e9832b1e4043 {
            get {
                return ResourceManager.GetString("1d5c3f02-ba3b-4f61-9c9d-e9832b1e4043", resourceCulture);
            }
        }
        
        internal static string _1d5e5200_550a_4e9b_80ac_b0cdf35eb795 {
            get {
                return ResourceManager.GetString("1d5e5200-550a-4e9b-80ac-b0cdf35eb795", resourceCulture);
            }
        }
        
        internal static string _1d5e80d3_73c4_4172_a328_4ba78b2574fc {
            get {
                return ResourceManager.GetString("1d5e80d3-73c4-4172-a328-4ba78b2574fc", resourceCulture);
            }
        }
        
        internal static string _1d73f827_e372_47f5_acf1_1d4784582e55 {
            get {
                return ResourceManager.GetString("1d73f827-e372-47f5-acf1-1d4784582e55", resourceCulture);
            }
        }
        
        internal static string _1d76d0bc_7862_4ac6_b20c_283a27d0fd59 {
            get {
                return ResourceManager.GetString("1d76d0bc-7862-4ac6-b20c-283a27d0fd59", resourceCulture);
            }
        }
        
        internal static string _1d7e6d1f_953b_4414_9834_e49e2dfb2e7a {
            get {
                return ResourceManager.GetString("1d7e6d1f-953b-4414-9834-e49e2dfb2e7a", resourceCulture);
            }
        }
        
        internal static string _1d82671a_5099_436d_aeec_724dd304ec9a {
            get {
                return ResourceManager.GetString("1d82671a-5099-436d-aeec-724dd304ec9a", resourceCulture);
            }
        }
        
        internal static string _1d909aa7_2190_4f14_8742_d2368374437e {
            get {
                return ResourceManager.GetString("1d909aa7-2190-4f14-8742-d2368374437e", resourceCulture);
            }
        }
    }
}
