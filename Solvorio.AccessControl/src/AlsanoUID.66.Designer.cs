namespace Solvorio.AccessControl {
    
    
    internal partial class AlsanoUID {
        
        internal static string fd9d344a_3fac_4ef5_b19f_a2c86c380b63 {
            get {
                return ResourceManager.GetString("fd9d344a-3fac-4ef5-b19f-a2c86c380b63", resourceCulture);
            }
        }
        
        internal static string fda470f2_3969_4dbc_81fb_20bcb5ca2416 {
            get {
                return ResourceManager.GetString("fda470f2-3969-4dbc-81fb-20bcb5ca2416", resourceCulture);
            }
        }
        
        internal static string fda9d72d_9403_4018_8db9_e999c9e280e4 {
            get {
                return ResourceManager.GetString("fda9d72d-9403-4018-8db9-e999c9e280e4", resourceCulture);
            }
        }
        
        internal static string fdaf0f61_0764_4af9_8fb2_5a264c4bc184 {
            get {
                return ResourceManager.GetString("fdaf0f61-0764-4af9-8fb2-5a264c4bc184", resourceCulture);
            }
        }
        
        internal static string fdb94fe3_2675_43d0_b684_df51c3c84f30 {
            get {
                return ResourceManager.GetString("fdb94fe3-2675-43d0-b684-df51c3c84f30", resourceCulture);
            }
        }
        
        internal static string fdbd1e2c_a866_4e67_bd78_4d842080c60e {
            get {
                return ResourceManager.GetString("fdbd1e2c-a866-4e67-bd78-4d842080c60e", resourceCulture);
            }
        }
        
        internal static string fdbef0f6_b8b1_4788_8822_864019c00586 {
            get {
                return ResourceManager.GetString("fdbef0f6-b8b1-4788-8822-864019c00586", resourceCulture);
            }
        }
        
        internal static string fdbfa327_07ec_4980_9556_e33b6b98bcf1 {
            get {
                return ResourceManager.GetString("fdbfa327-07ec-4980-9556-e33b6b98bcf1", resourceCulture);
            }
        }
        
        internal static string fdc40b59_6c36_4c96_bee6_e855f2d21309 {
            get {
                return ResourceManager.GetString("fdc40b59-6c36-4c96-bee6-e855f2d21309", resourceCulture);
            }
        }
        
        internal static string fdcdeb5c_afd9_414a_be30_79dee30677c1 {
            get {
                return ResourceManager.GetString("fdcdeb5c-afd9-414a-be30-79dee30677c1", resourceCulture);
            }
        }
        
        internal static string fdda2e2b_bb9b_43ca_a8ee_cdb8562534de {
            get {
                return ResourceManager.GetString("fdda2e2b-bb9b-43ca-a8ee-cdb8562534de", resourceCulture);
            }
        }
        
        internal static string fdddee9e_032c_4f82_acf4_ba7195e7ddb4 {
            get {
                return ResourceManager.GetString("fdddee9e-032c-4f82-acf4-ba7195e7ddb4", resourceCulture);
            }
        }
        
        internal static string fddf1cfe_eae6_4ea6_adf6_258a1f91c385 {
            get {
                return ResourceManager.GetString("fddf1cfe-eae6-4ea6-adf6-258a1f91c385", resourceCulture);
            }
        }
        
        internal static string fde37477_737a_4a5d_8418_6413c3589d93 {
            get {
                return ResourceManager.GetString("fde37477-737a-4a5d-8418-6413c3589d93", resourceCulture);
            }
        }
        
        internal static string fde4d791_b9bc_4d9c_84c7_ef657b10ad82 {
            get {
                return ResourceManager.GetString("fde4d791-b9bc-4d9c-84c7-ef657b10ad82", resourceCulture);
            }
        }
        
        internal static string fde50e0a_b9b5_451c_a907_95a8fa3b96a7 {
            get {
                return ResourceManager.GetString("fde50e0a-b9b5-451c-a907-95a8fa3b96a7", resourceCulture);
            }
        }
        
        internal static string fde5418d_6045_4ff7_859f_5bb055d77ce7 {
            get {
                return ResourceManager.GetString("fde5418d-6045-4ff7-859f-5bb055d77ce7", resourceCulture);
            }
        }
        
        internal static string fde64d70_506b_4ae3_aaa4_a05134e1929a {
            get {
                return ResourceManager.GetString("fde64d70-506b-4ae3-aaa4-a05134e1929a", resourceCulture);
            }
        }
        
        internal static string fdeb8636_93f5_41ee_a688_11f67a15c1e0 {
            get {
                return ResourceManager.GetString("fdeb8636-93f5-41ee-a688-11f67a15c1e0", resourceCulture);
            }
        }
        
        internal static string fe008cb2_c8ee_46c1_a63c_ff65ad651849 {
            get {
                return ResourceManager.GetString("fe008cb2-c8ee-46c1-a63c-ff65ad651849", resourceCulture);
            }
        }
        
        internal static string fe04443a_b620_4dc3_9191_ea5e646da0ff {
            get {
                return ResourceManager.GetString("fe04443a-b620-4dc3-9191-ea5e646da0ff", resourceCulture);
            }
        }
        
        internal static string fe071da7_17ae_4f83_92a7_3d5e0e8be77a {
            get {
                return ResourceManager.GetString("fe071da7-17ae-4f83-92a7-3d5e0e8be77a", resourceCulture);
            }
        }
        
        internal static string fe08e63a_b47e_4585_8427_13d389f0707c {
            get {
                return ResourceManager.GetString("fe08e63a-b47e-4585-8427-13d389f0707c", resourceCulture);
            }
        }
        
        internal static string fe152a75_4a06_4cec_a4c2_bf50c819e623 {
            get {
                return ResourceManager.GetString("fe152a75-4a06-4cec-a4c2-bf50c819e623", resourceCulture);
            }
        }
        
        internal static string fe1648d4_e33b_48e2_926f_04020241c783 {
            get {
                return ResourceManager.GetString("fe1648d4-e33b-48e2-926f-04020241c783", resourceCulture);
            }
        }
        
        internal static string fe21c05c_df09_429f_84bf_be30e6fe03d7 {
            get {
                return ResourceManager.GetString("fe21c05c-df09-429f-84bf-be30e6fe03d7", resourceCulture);
            }
        }
        
        internal static string fe2caf48_1df2_4501_a154_6ca9ac23acc6 {
            get {
                return ResourceManager.GetString("fe2caf48-1df2-4501-a154-6ca9ac23acc6", resourceCulture);
            }
        }
        
        internal static string fe2d910f_dad7_4f50_b7a4_5fbf61d0684a {
            get {
                return ResourceManager.GetString("fe2d910f-dad7-4f50-b7a4-5fbf61d0684a", resourceCulture);
            }
        }
        
        internal static string fe34586c_21d9_4b22_b48d_545da09f2bb5 {
            get {
                return ResourceManager.GetString("fe34586c-21d9-4b22-b48d-545da09f2bb5", resourceCulture);
            }
        }
        
        internal static string fe3c7d8c_4a76_4fea_b421_8eaaab6cbd88 {
            get {
                return ResourceManager.GetString("fe3c7d8c-4a76-4fea-b421-8eaaab6cbd88", resourceCulture);
            }
        }
        
        internal static string fe3ec23f_486e_4eb5_81b5_cad5c2d652a2 {
            get {
                return ResourceManager.GetString("fe3ec23f-486e-4eb5-81b5-cad5c2d652a2", resourceCulture);
            }
        }
        
        internal static string fe3fbd75_0574_4736_8341_a383a5305490 {
            get {
                return ResourceManager.GetString("fe3fbd75-0574-4736-8341-a383a5305490", resourceCulture);
            }
        }
        
        internal static string fe48b261_3010_4c62_a58b_9f8d76cdaee8 {
            get {
                return ResourceManager.GetString("fe48b261-3010-4c62-a58b-9f8d76cdaee8", resourceCulture);
            }
        }
        
        internal static string fe4edc56_dd5e_4017_9750_1322ac466599 {
            get {
                return ResourceManager.GetString("fe4edc56-dd5e-4017-9750-1322ac466599", resourceCulture);
            }
        }
        
        internal static string fe53cafb_941c_4458_a856_01d167ec1f98 {
            get {
                return ResourceManager.GetString("fe53cafb-941c-4458-a856-01d167ec1f98", resourceCulture);
            }
        }
        
        internal static string fe62f245_a021_4dc8_b796_f930acb66bdd {
            get {
                return ResourceManager.GetString("fe62f245-a021-4dc8-b796-f930acb66bdd", resourceCulture);
            }
        }
        
        internal static string fe6510ed_d598_414b_8087_1cb1d01a83b5 {
            get {
                return ResourceManager.GetString("fe6510ed-d598-414b-8087-1cb1d01a83b5", resourceCulture);
            }
        }
        
        internal static string fe65cc6a_6237_4588_ad4c_d96010aece62 {
            get {
                return ResourceManager.GetString("fe65cc6a-6237-4588-ad4c-d96010aece62", resourceCulture);
            }
        }
        
        internal static string fe6805d7_f672_4bb9_a464_f4f3a26f7f00 {
            get {
                return ResourceManager.GetString("fe6805d7-f672-4bb9-a464-f4f3a26f7f00", resourceCulture);
            }
        }
        
        internal static string fe6fe269_c9f1_4897_b32e_bbfa0a95d9ae {
            get {
                return ResourceManager.GetString("fe6fe269-c9f1-4897-b32e-bbfa0a95d9ae", resourceCulture);
            }
        }
        
        internal static string fe729067_aee7_4a28_91e4_0a960c474adf {
            get {
                return ResourceManager.GetString("fe729067-aee7-4a28-91e4-0a960c474adf", resourceCulture);
            }
        }
        
        internal static string fe7efa18_972d_4ea5_acbd_39a061a1c266 {
            get {
                return ResourceManager.GetString("fe7efa18-972d-4ea5-acbd-39a061a1c266", resourceCulture);
            }
        }
        
        internal static string fe830470_a0f2_41df_b9e8_58e33dabca99 {
            get {
                return ResourceManager.GetString("fe830470-a0f2-41df-b9e8-58e33dabca99", resourceCulture);
            }
        }
        
        internal static string fe897488_2ceb_4089_920f_9054b5022ee6 {
            get {
                return ResourceManager.GetString("fe897488-2ceb-4089-920f-9054b5022ee6", resourceCulture);
            }
        }
        
        internal static string fe8da4c3_52bd_40ea_ad58_b6af65bd2d4b {
            get {
                return ResourceManager.GetString("fe8da4c3-52bd-40ea-ad58-b6af65bd2d4b", resourceCulture);
            }
        }
        
        internal static string fe8e6058_0f93_4173_9828_15ab9ccf0c79 {
            get {
                return ResourceManager.GetString("fe8e6058-0f93-4173-9828-15ab9ccf0c79", resourceCulture);
            }
        }
        
        internal static string fe8fa978_0629_4443_8f34_2d45647c553f {
            get {
                return ResourceManager.GetString("fe8fa978-0629-4443-8f34-2d45647c553f", resourceCulture);
            }
        }
        
        internal static string fe90b683_92bc_4f55_b8d3_e9dc4c42c0a3 {
            get {
                return ResourceManager.GetString("fe90b683-92bc-4f55-b8d3-e9dc4c42c0a3", resourceCulture);
            }
        }
        
        internal static string fe9197f5_3932_4a8c_be88_8005341abcce {
            get {
                return ResourceManager.GetString("fe9197f5-3932-4a8c-be88-8005341abcce", resourceCulture);
            }
        }
        
        internal static string fe93da24_bdb6_4ac9_a13e_5ec838361f45 {
            get {
                return ResourceManager.GetString("fe93da24-bdb6-4ac9-a13e-5ec838361f45", resourceCulture);
            }
        }
        
        internal static string fe980587_f94d_4da1_8b1a_cdd1b4418ef2 {
            get {
                return ResourceManager.GetString("fe980587-f94d-4da1-8b1a-cdd1b4418ef2", resourceCulture);
            }
        }
        
        internal static string fe983d5b_feeb_4f6b_a0ea_9bba4caedc88 {
            get {
                return ResourceManager.GetString("fe983d5b-feeb-4f6b-a0ea-9bba4caedc88", resourceCulture);
            }
        }
        
        internal static string fe9aad37_4d50_44fd_955f_d4fef3e9d7d1 {
            get {
                return ResourceManager.GetString("fe9aad37-4d50-44fd-955f-d4fef3e9d7d1", resourceCulture);
            }
        }
        
        internal static string fe9b2d9e_71de_401b_bc57_d46f187a8592 {
            get {
                return ResourceManager.GetString("fe9b2d9e-71de-401b-bc57-d46f187a8592", resourceCulture);
            }
        }
        
        internal static string fe9c2297_ee22_40c4_8eff_76416c21798a {
            get {
                return ResourceManager.GetString("fe9c2297-ee22-40c4-8eff-76416c21798a", resourceCulture);
            }
        }
        
        internal static string fea78f08_a1f7_493a_a064_acfdd1fe46be {
            get {
                return ResourceManager.GetString("fea78f08-a1f7-493a-a064-acfdd1fe46be", resourceCulture);
            }
        }
        
        internal static string feab6e96_d8f6_49b6_a8cf_6bad29d29c91 {
            get {
                return ResourceManager.GetString("feab6e96-d8f6-49b6-a8cf-6bad29d29c91", resourceCulture);
            }
        }
        
        internal static string febfc6da_a36a_41be_9ff4_b6751896f75b {
            get {
                return ResourceManager.GetString("febfc6da-a36a-41be-9ff4-b6751896f75b", resourceCulture);
            }
        }
        
        internal static string febfe97f_71c7_4314_ad95_8ce11e9ba808 {
            get {
                return ResourceManager.GetString("febfe97f-71c7-4314-ad95-8ce11e9ba808", resourceCulture);
            }
        }
        
        internal static string fec46f1d_562a_4460_b24c_84bbf0cd356b {
            get {
                return ResourceManager.GetString("fec46f1d-562a-4460-b24c-84bbf0cd356b", resourceCulture);
            }
        }
        
        internal static string fec4f4d9_bac3_4563_a6ed_385aa32650e3 {
            get {
                return ResourceManager.GetString("fec4f4d9-bac3-4563-a6ed-385aa32650e3", resourceCulture);
            }
        }
        
        internal static string fec98a0e_80f2_4541_bd3a_a44ec559dfb1 {
            get {
                return ResourceManager.GetString("fec98a0e-80f2-4541-bd3a-a44ec559dfb1", resourceCulture);
            }
        }
        
        internal static string fee3bb36_5c4b_48e8_8d32_172a2b8fc171 {
            get {
                return ResourceManager.GetString("fee3bb36-5c4b-48e8-8d32-172a2b8fc171", resourceCulture);
            }
        }
        
        internal static string fee3f5bb_bceb_4493_a70c_5b79a7498ac7 {
            get {
                return ResourceManager.GetString("fee3f5bb-bceb-4493-a70c-5b79a7498ac7", resourceCulture);
            }
        }
        
        internal static string feec0c16_2591_40b9_a4cb_81bfbdf1e907 {
            get {
                return ResourceManager.GetString("feec0c16-2591-40b9-a4cb-81bfbdf1e907", resourceCulture);
            }
        }
        
        internal static string feee42bf_cd9a_4815_b078_dd777eb53281 {
            get {
                return ResourceManager.GetString("feee42bf-cd9a-4815-b078-dd777eb53281", resourceCulture);
            }
        }
        
        internal static string fefda8b7_bd2b_44a5_9afb_708b88f503eb {
            get {
                return ResourceManager.GetString("fefda8b7-bd2b-44a5-9afb-708b88f503eb", resourceCulture);
            }
        }
        
        internal static string ff03962c_a236_48ab_ad9d_801d59e188a7 {
            get {
                return ResourceManager.GetString("ff03962c-a236-48ab-ad9d-801d59e188a7", resourceCulture);
            }
        }
        
        internal static string ff0b3653_ba37_439e_8a3a_f632eea9cc50 {
            get {
                return ResourceManager.GetString("ff0b3653-ba37-439e-8a3a-f632eea9cc50", resourceCulture);
            }
        }
        
        internal static string ff1ecfd7_1471_478f_94cb_fe5e79ffd76b {
            get {
                return ResourceManager.GetString("ff1ecfd7-1471-478f-94cb-fe5e79ffd76b", resourceCulture);
            }
        }
        
        internal static string ff1f150c_7352_4743_94bb_4708b1e99a32 {
            get {
                return ResourceManager.GetString("ff1f150c-7352-4743-94bb-4708b1e99a32", resourceCulture);
            }
        }
        
        internal static string ff256e99_e33d_4fb3_8995_81c871d8f297 {
            get {
                return ResourceManager.GetString("ff256e99-e33d-4fb3-8995-81c871d8f297", resourceCulture);
            }
        }
        
        internal static string ff26f3a7_98f5_4286_84e2_f47e48bbec1f {
            get {
                return ResourceManager.GetString("ff26f3a7-98f5-4286-84e2-f47e48bbec1f", resourceCulture);
            }
        }
        
        internal static string ff2b6d4b_c8b0_4524_837c_c8bc65473172 {
            get {
                return ResourceManager.GetString("ff2b6d4b-c8b0-4524-837c-c8bc65473172", resourceCulture);
            }
        }
        
        internal static string ff36f33a_76d2_49a0_b181_b31c43d7161e {
            get {
                return ResourceManager.GetString("ff36f33a-76d2-49a0-b181-b31c43d7161e", resourceCulture);
            }
        }
        
        internal static string ff3fd165_e7b9_47a2_b912_8c1d85edb391 {
            get {
                return ResourceManager.GetString("ff3fd165-e7b9-47a2-b912-8c1d85edb391", resourceCulture);
            }
        }
        
        internal static string ff459a56_f8e4_4b6f_af67_a39014b766e6 {
            get {
                return ResourceManager.GetString("ff459a56-f8e4-4b6f-af67-a39014b766e6", resourceCulture);
            }
        }
        
        internal static string ff46f149_ea8a_4af2_b413_b755f2ff2184 {
            get {
                return ResourceManager.GetString("ff46f149-ea8a-4af2-b413-b755f2ff2184", resourceCulture);
            }
        }
        
        internal static string ff49749f_56b6_4a07_b2a9_8af83717ca15 {
            get {
                return ResourceManager.GetString("ff49749f-56b6-4a07-b2a9-8af83717ca15", resourceCulture);
            }
        }
        
        internal static string ff4a636d_2405_4fc8_840c_fca332e60713 {
            get {
                return ResourceManager.GetString("ff4a636d-2405-4fc8-840c-fca332e60713", resourceCulture);
            }
        }
        
        internal static string ff4d0f2b_ec9f_48f3_9fd0_b9ddddbc67df {
            get {
                return ResourceManager.GetString("ff4d0f2b-ec9f-48f3-9fd0-b9ddddbc67df", resourceCulture);
            }
        }
        
        internal static string ff7476cf_19bb_40d4_be2f_cb1e214d7983 {
            get {
                return ResourceManager.GetString("ff7476cf-19bb-40d4-be2f-cb1e214d7983", resourceCulture);
            }
        }
        
        internal static string ff78e816_d5ae_40e8_b460_4d56156ffa6f {
            get {
                return ResourceManager.GetString("ff78e816-d5ae-40e8-b460-4d56156ffa6f", resourceCulture);
            }
        }
        
        internal static string ff82939e_138b_44e6_9d6e_7ccd4ba70ba0 {
            get {
                return ResourceManager.GetString("ff82939e-138b-44e6-9d6e-7ccd4ba70ba0", resourceCulture);
            }
        }
        
        internal static string ff84bee8_5d7b_4f52_b556_8c582d8d5468 {
            get {
                return ResourceManager.GetString("ff84bee8-5d7b-4f52-b556-8c582d8d5468", resourceCulture);
            }
        }
        
        internal static string ff85991f_97ff_4f8f_9b8f_646724935d0c {
            get {
                return ResourceManager.GetString("ff85991f-97ff-4f8f-9b8f-646724935d0c", resourceCulture);
            }
        }
        
        internal static string ff8f46be_b306_4dc8_9a05_69925e00c826 {
            get {
                return ResourceManager.GetString("ff8f46be-b306-4dc8-9a05-69925e00c826", resourceCulture);
            }
        }
        
        internal static string ff947abc_e6c1_4886_8ddf_1a88e03c069c {
            get {
                return ResourceManager.GetString("ff947abc-e6c1-4886-8ddf-1a88e03c069c", resourceCulture);
            }
        }
        
        internal static string ffa015a7_8ef7_4b26_8e4a_5c54f6f5d4b2 {
            get {
                return ResourceManager.GetString("ffa015a7-8ef7-4b26-8e4a-5c54f6f5d4b2", resourceCulture);
            }
        }
        
        internal static string ffa15406_91d6_49c4_93ba_545e52e7979a {
            get {
                return ResourceManager.GetString("ffa15406-91d6-49c4-93ba-545e52e7979a", resourceCulture);
            }
        }
        
        internal static string ffa188e2_7051_4796_a395_486af5dc90e8 {
            get {
                return ResourceManager.GetString("ffa188e2-7051-4796-a395-486af5dc90e8", resourceCulture);
            }
        }
        
        internal static string ffafbc09_dca6_4ce6_91de_b6d47e74a77d {
            get {
                return ResourceManager.GetString("ffafbc09-dca6-4ce6-91de-b6d47e74a77d", resourceCulture);
            }
        }
        
        internal static string ffb45f5a_d394_43a3_bd29_65a35b536f2e {
            get {
                return ResourceManager.GetString("ffb45f5a-d394-43a3-bd29-65a35b536f2e", resourceCulture);
            }
        }
        
        internal static string ffb9dfaa_579f_439b_b313_ca65ca59247e {
            get {
                return ResourceManager.GetString("ffb9dfaa-579f-439b-b313-ca65ca59247e", resourceCulture);
            }
        }
        
        internal static string ffbaad98_9715_4c94_bfd6_72caff1c015a {
            get {
                return ResourceManager.GetString("ffbaad98-9715-4c94-bfd6-72caff1c015a", resourceCulture);
            }
        }
        
        internal static string ffbacb89_4994_4b78_bb82_1c28e0284b1a {
            get {
                return ResourceManager.GetString("ffbacb89-4994-4b78-bb82-1c28e0284b1a", resourceCulture);
            }
        }
        
        internal static string ffd0e2d3_9905_42cb_ae08_4c28a65811d1 {
            get {
                return ResourceManager.GetString("ffd0e2d3-9905-42cb-ae08-4c28a65811d1", resourceCulture);
            }
        }
        
        internal static string ffd3a3be_6daa_43e5_b42a_e26d4e70a262 {
            get {
                return ResourceManager.GetString("ffd3a3be-6daa-43e5-b42a-e26d4e70a262", resourceCulture);
            }
        }
        
        internal static string ffd78b95_dee5_468c_9a5e_3643642f7c17 {
            get {
                return ResourceManager.GetString("ffd78b95-dee5-468c-9a5e-3643642f7c17", resourceCulture);
            }
        }
        
        internal static string ffdcfc45_0b46_4176_9d67_7dcb9d029f5d {
            get {
                return ResourceManager.GetString("ffdcfc45-0b46-4176-9d67-7dcb9d029f5d", resourceCulture);
            }
        }
        
        internal static string ffeadeca_7320_4570_b4c1_98e9fb7eccf5 {
            get {
                return ResourceManager.GetString("ffeadeca-7320-4570-b4c1-98e9fb7eccf5", resourceCulture);
            }
        }
        
        internal static string ffec534b_3115_4fe3_9d55_eb322a62d70c {
            get {
                return ResourceManager.GetString("ffec534b-3115-4fe3-9d55-eb322a62d70c", resourceCulture);
            }
        }
        
        internal static string ffee763b_867a_44f6_9858_da251b2c0303 {
            get {
                return ResourceManager.GetString("ffee763b-867a-44f6-9858-da251b2c0303", resourceCulture);
            }
        }
        
        internal static string fff8cc4d_8755_4c94_a1bd_5d156a97c386 {
            get {
                return ResourceManager.GetString("fff8cc4d-8755-4c94-a1bd-5d156a97c386", resourceCulture);
            }
        }
        
        internal static string fffe56a8_391a_44d0_93e7_0f953cc30ebd {
            get {
                return ResourceManager.GetString("fffe56a8-391a-44d0-93e7-0f953cc30ebd", resourceCulture);
            }
        }
    }
}
