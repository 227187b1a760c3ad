namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string ce220efd_3ae3_4fe5_85ec_daa8fa65630f {
            get {
                return ResourceManager.GetString("ce220efd-3ae3-4fe5-85ec-daa8fa65630f", resourceCulture);
            }
        }
        
        internal static string ce25a586_21d0_498e_bb0f_dbcddf38b7ea {
            get {
                return ResourceManager.GetString("ce25a586-21d0-498e-bb0f-dbcddf38b7ea", resourceCulture);
            }
        }
        
        internal static string ce2b32da_04a6_4864_8b65_7a3d00d11e5e {
            get {
                return ResourceManager.GetString("ce2b32da-04a6-4864-8b65-7a3d00d11e5e", resourceCulture);
            }
        }
        
        internal static string ce34415f_f969_4a95_87f6_13ae46006ed4 {
            get {
                return ResourceManager.GetString("ce34415f-f969-4a95-87f6-13ae46006ed4", resourceCulture);
            }
        }
        
        internal static string ce3c9319_8f7d_4f38_b0c2_eb78a5d0f8ba {
            get {
                return ResourceManager.GetString("ce3c9319-8f7d-4f38-b0c2-eb78a5d0f8ba", resourceCulture);
            }
        }
        
        internal static string ce3d4937_358f_497d_8e0d_cc292fc2e9b2 {
            get {
                return ResourceManager.GetString("ce3d4937-358f-497d-8e0d-cc292fc2e9b2", resourceCulture);
            }
        }
        
        internal static string ce3e24b9_04aa_4474_8723_093658a58723 {
            get {
                return ResourceManager.GetString("ce3e24b9-04aa-4474-8723-093658a58723", resourceCulture);
            }
        }
        
        internal static string ce433892_257c_4333_ad04_807271943cd0 {
            get {
                return ResourceManager.GetString("ce433892-257c-4333-ad04-807271943cd0", resourceCulture);
            }
        }
        
        internal static string ce491773_7ad3_421a_aa6c_0abe7c4ea81a {
            get {
                return ResourceManager.GetString("ce491773-7ad3-421a-aa6c-0abe7c4ea81a", resourceCulture);
            }
        }
        
        internal static string ce4980ba_9b7e_4b92_8eb4_34161bebb2a3 {
            get {
                return ResourceManager.GetString("ce4980ba-9b7e-4b92-8eb4-34161bebb2a3", resourceCulture);
            }
        }
        
        internal static string ce56adce_ce28_41a9_8acf_4e050fa54730 {
            get {
                return ResourceManager.GetString("ce56adce-ce28-41a9-8acf-4e050fa54730", resourceCulture);
            }
        }
        
        internal static string ce668ab5_b845_4c88_9fb9_2c4f5e88c698 {
            get {
                return ResourceManager.GetString("ce668ab5-b845-4c88-9fb9-2c4f5e88c698", resourceCulture);
            }
        }
        
        internal static string ce66f1a1_bd1e_4be6_b7b0_4ae2821de8ce {
            get {
                return ResourceManager.GetString("ce66f1a1-bd1e-4be6-b7b0-4ae2821de8ce", resourceCulture);
            }
        }
        
        internal static string ce693602_0e91_4aab_a7fc_c5b2e217ae96 {
            get {
                return ResourceManager.GetString("ce693602-0e91-4aab-a7fc-c5b2e217ae96", resourceCulture);
            }
        }
        
        internal static string ce6b162a_8631_418f_a7bb_b839d01c2f36 {
            get {
                return ResourceManager.GetString("ce6b162a-8631-418f-a7bb-b839d01c2f36", resourceCulture);
            }
        }
        
        internal static string ce86d258_e033_478d_a26c_9db6435dea62 {
            get {
                return ResourceManager.GetString("ce86d258-e033-478d-a26c-9db6435dea62", resourceCulture);
            }
        }
        
        internal static string ce909def_d71b_4df7_ae34_9fb23d933aaa {
            get {
                return ResourceManager.GetString("ce909def-d71b-4df7-ae34-9fb23d933aaa", resourceCulture);
            }
        }
        
        internal static string ce999521_8e55_497c_816d_5e5cc2cd327a {
            get {
                return ResourceManager.GetString("ce999521-8e55-497c-816d-5e5cc2cd327a", resourceCulture);
            }
        }
        
        internal static string cea39044_30f9_4f7a_a727_216af7dc99a8 {
            get {
                return ResourceManager.GetString("cea39044-30f9-4f7a-a727-216af7dc99a8", resourceCulture);
            }
        }
        
        internal static string cead1fab_3f0c_4089_b530_f5cbd15ae5ad {
            get {
                return ResourceManager.GetString("cead1fab-3f0c-4089-b530-f5cbd15ae5ad", resourceCulture);
            }
        }
        
        internal static string ceb2da36_ec20_4d60_910d_715dbc8c77b3 {
            get {
                return ResourceManager.GetString("ceb2da36-ec20-4d60-910d-715dbc8c77b3", resourceCulture);
            }
        }
        
        internal static string ceb651c8_1422_4096_aea7_9d31d983614f {
            get {
                return ResourceManager.GetString("ceb651c8-1422-4096-aea7-9d31d983614f", resourceCulture);
            }
        }
        
        internal static string ceba2f03_d404_4960_a8e2_116c97fec229 {
            get {
                return ResourceManager.GetString("ceba2f03-d404-4960-a8e2-116c97fec229", resourceCulture);
            }
        }
        
        internal static string cebd425a_2358_4c64_a8b0_b0fc2574ee22 {
            get {
                return ResourceManager.GetString("cebd425a-2358-4c64-a8b0-b0fc2574ee22", resourceCulture);
            }
        }
        
        internal static string cebee72c_3695_4cba_aa58_2e13bdf572c9 {
            get {
                return ResourceManager.GetString("cebee72c-3695-4cba-aa58-2e13bdf572c9", resourceCulture);
            }
        }
        
        internal static string cec22d46_c0df_4a85_8d9b_29967d283440 {
            get {
                return ResourceManager.GetString("cec22d46-c0df-4a85-8d9b-29967d283440", resourceCulture);
            }
        }
        
        internal static string cec7cb57_a333_4c27_840e_646b43aa4608 {
            get {
                return ResourceManager.GetString("cec7cb57-a333-4c27-840e-646b43aa4608", resourceCulture);
            }
        }
        
        internal static string ced1403d_4821_42a7_9f9c_ad893facab92 {
            get {
                return ResourceManager.GetString("ced1403d-4821-42a7-9f9c-ad893facab92", resourceCulture);
            }
        }
        
        internal static string ced35124_4075_4043_bb42_f3dbcdf907f0 {
            get {
                return ResourceManager.GetString("ced35124-4075-4043-bb42-f3dbcdf907f0", resourceCulture);
            }
        }
        
        internal static string cee85d9e_62d3_4b11_b22f_2c32ca256148 {
            get {
                return ResourceManager.GetString("cee85d9e-62d3-4b11-b22f-2c32ca256148", resourceCulture);
            }
        }
        
        internal static string cef01ce7_e136_45a2_8f98_6f613162f072 {
            get {
                return ResourceManager.GetString("cef01ce7-e136-45a2-8f98-6f613162f072", resourceCulture);
            }
        }
        
        internal static string cef3249d_ae19_4c74_b0b8_9f474be4be9f {
            get {
                return ResourceManager.GetString("cef3249d-ae19-4c74-b0b8-9f474be4be9f", resourceCulture);
            }
        }
        
        internal static string cf03dd75_88b3_43d1_98fc_7f1a39cdfa10 {
            get {
                return ResourceManager.GetString("cf03dd75-88b3-43d1-98fc-7f1a39cdfa10", resourceCulture);
            }
        }
        
        internal static string cf10dfe5_1bfd_40b0_8a0f_19be5fe9caf4 {
            get {
                return ResourceManager.GetString("cf10dfe5-1bfd-40b0-8a0f-19be5fe9caf4", resourceCulture);
            }
        }
        
        internal static string cf10e211_7450_4d44_867f_4cdcb383723b {
            get {
                return ResourceManager.GetString("cf10e211-7450-4d44-867f-4cdcb383723b", resourceCulture);
            }
        }
        
        internal static string cf127300_bf9c_4d91_b3b0_d48af9cd2dbb {
            get {
                return ResourceManager.GetString("cf127300-bf9c-4d91-b3b0-d48af9cd2dbb", resourceCulture);
            }
        }
        
        internal static string cf1af5d7_2564_4bdd_82fe_bf08329db85b {
            get {
                return ResourceManager.GetString("cf1af5d7-2564-4bdd-82fe-bf08329db85b", resourceCulture);
            }
        }
        
        internal static string cf229654_8403_420a_96e9_9aeaf07c1466 {
            get {
                return ResourceManager.GetString("cf229654-8403-420a-96e9-9aeaf07c1466", resourceCulture);
            }
        }
        
        internal static string cf31b0b2_f4bf_4676_88c2_5a6a2cbd458b {
            get {
                return ResourceManager.GetString("cf31b0b2-f4bf-4676-88c2-5a6a2cbd458b", resourceCulture);
            }
        }
        
        internal static string cf34f1c5_9077_4b9f_9b17_3e7304ff400f {
            get {
                return ResourceManager.GetString("cf34f1c5-9077-4b9f-9b17-3e7304ff400f", resourceCulture);
            }
        }
        
        internal static string cf3dbcdd_629c_4c7d_91fd_a2dae06a3fa2 {
            get {
                return ResourceManager.GetString("cf3dbcdd-629c-4c7d-91fd-a2dae06a3fa2", resourceCulture);
            }
        }
        
        internal static string cf459c97_eea1_48bd_b035_ef248a3896d2 {
            get {
                return ResourceManager.GetString("cf459c97-eea1-48bd-b035-ef248a3896d2", resourceCulture);
            }
        }
        
        internal static string cf488da1_d08f_44fe_8d67_7deb237b3c73 {
            get {
                return ResourceManager.GetString("cf488da1-d08f-44fe-8d67-7deb237b3c73", resourceCulture);
            }
        }
        
        internal static string cf4a69aa_a55d_46c8_ae4b_1c14e67b3ed6 {
            get {
                return ResourceManager.GetString("cf4a69aa-a55d-46c8-ae4b-1c14e67b3ed6", resourceCulture);
            }
        }
        
        internal static string cf4b8e20_85f4_40c6_9a7d_d946e2a05377 {
            get {
                return ResourceManager.GetString("cf4b8e20-85f4-40c6-9a7d-d946e2a05377", resourceCulture);
            }
        }
        
        internal static string cf4baeb3_056c_4087_a74e_60a6abacaa8d {
            get {
                return ResourceManager.GetString("cf4baeb3-056c-4087-a74e-60a6abacaa8d", resourceCulture);
            }
        }
        
        internal static string cf540ec2_cd7b_4b9b_9066_01082262f98b {
            get {
                return ResourceManager.GetString("cf540ec2-cd7b-4b9b-9066-01082262f98b", resourceCulture);
            }
        }
        
        internal static string cf5d9668_5520_4d44_b109_0156d6bded41 {
            get {
                return ResourceManager.GetString("cf5d9668-5520-4d44-b109-0156d6bded41", resourceCulture);
            }
        }
        
        internal static string cf5f1620_bd0a_4a6b_b5de_0d6e31e5a019 {
            get {
                return ResourceManager.GetString("cf5f1620-bd0a-4a6b-b5de-0d6e31e5a019", resourceCulture);
            }
        }
        
        internal static string cf64e22f_1b06_4e47_8e36_b5a1cc7ab33e {
            get {
                return ResourceManager.GetString("cf64e22f-1b06-4e47-8e36-b5a1cc7ab33e", resourceCulture);
            }
        }
        
        internal static string cf74d092_d519_4e2d_9b2a_9bb3b20c2acb {
            get {
                return ResourceManager.GetString("cf74d092-d519-4e2d-9b2a-9bb3b20c2acb", resourceCulture);
            }
        }
        
        internal static string cf7e3ecd_6342_4ea5_9876_fc6a5550545e {
            get {
                return ResourceManager.GetString("cf7e3ecd-6342-4ea5-9876-fc6a5550545e", resourceCulture);
            }
        }
        
        internal static string cf805b2f_546b_4357_8b7e_4011a594327f {
            get {
                return ResourceManager.GetString("cf805b2f-546b-4357-8b7e-4011a594327f", resourceCulture);
            }
        }
        
        internal static string cf8a5470_c6e7_4224_b1c6_e3db96908dfa {
            get {
                return ResourceManager.GetString("cf8a5470-c6e7-4224-b1c6-e3db96908dfa", resourceCulture);
            }
        }
        
        internal static string cf901460_c57e_497e_a8dc_7cd8f08a394d {
            get {
                return ResourceManager.GetString("cf901460-c57e-497e-a8dc-7cd8f08a394d", resourceCulture);
            }
        }
        
        internal static string cf90911b_376f_4f8b_85eb_b2cca9175cc8 {
            get {
                return ResourceManager.GetString("cf90911b-376f-4f8b-85eb-b2cca9175cc8", resourceCulture);
            }
        }
        
        internal static string cf974c8d_06b6_4d1a_ae7d_2d8fb7c814b9 {
            get {
                return ResourceManager.GetString("cf974c8d-06b6-4d1a-ae7d-2d8fb7c814b9", resourceCulture);
            }
        }
        
        internal static string cf9822ee_f639_4c0c_a028_eaa01df4a683 {
            get {
                return ResourceManager.GetString("cf9822ee-f639-4c0c-a028-eaa01df4a683", resourceCulture);
            }
        }
        
        internal static string cf9bd33d_4400_4c53_a53a_7e26f7a5b9b1 {
            get {
                return ResourceManager.GetString("cf9bd33d-4400-4c53-a53a-7e26f7a5b9b1", resourceCulture);
            }
        }
        
        internal static string cfa073e8_1b04_41eb_b0e4_bb4fb758ce0d {
            get {
                return ResourceManager.GetString("cfa073e8-1b04-41eb-b0e4-bb4fb758ce0d", resourceCulture);
            }
        }
        
        internal static string cfa69bd4_8cca_4d31_8150_5dc8b4c0be62 {
            get {
                return ResourceManager.GetString("cfa69bd4-8cca-4d31-8150-5dc8b4c0be62", resourceCulture);
            }
        }
        
        internal static string cfadb780_4f66_4edb_a0f2_2b2b433e1366 {
            get {
                return ResourceManager.GetString("cfadb780-4f66-4edb-a0f2-2b2b433e1366", resourceCulture);
            }
        }
        
        internal static string cfb1d3a9_0897_4bd1_9111_2f38d387936d {
            get {
                return ResourceManager.GetString("cfb1d3a9-0897-4bd1-9111-2f38d387936d", resourceCulture);
            }
        }
        
        internal static string cfb3ea1f_a79c_4ccd_8dd7_7ba9ecce7c47 {
            get {
                return ResourceManager.GetString("cfb3ea1f-a79c-4ccd-8dd7-7ba9ecce7c47", resourceCulture);
            }
        }
        
        internal static string cfbcc145_1329_4cdf_86e0_edc1bd7b76fd {
            get {
                return ResourceManager.GetString("cfbcc145-1329-4cdf-86e0-edc1bd7b76fd", resourceCulture);
            }
        }
        
        internal static string cfbdfd5e_36ef_429f_bcb4_ba54bb8145a7 {
            get {
                return ResourceManager.GetString("cfbdfd5e-36ef-429f-bcb4-ba54bb8145a7", resourceCulture);
            }
        }
        
        internal static string cfbf56b8_f351_45ef_840b_d09d16b289bc {
            get {
                return ResourceManager.GetString("cfbf56b8-f351-45ef-840b-d09d16b289bc", resourceCulture);
            }
        }
        
        internal static string cfc30991_e1d7_4ae6_b7fb_90ab8a81a658 {
            get {
                return ResourceManager.GetString("cfc30991-e1d7-4ae6-b7fb-90ab8a81a658", resourceCulture);
            }
        }
        
        internal static string cfc79789_fd92_418b_959d_5aa8ac13ef8c {
            get {
                return ResourceManager.GetString("cfc79789-fd92-418b-959d-5aa8ac13ef8c", resourceCulture);
            }
        }
        
        internal static string cfc844f5_37a9_4c3b_9bf6_7c654260ff6e {
            get {
                return ResourceManager.GetString("cfc844f5-37a9-4c3b-9bf6-7c654260ff6e", resourceCulture);
            }
        }
        
        internal static string cfd2f580_7cd1_4006_9e9d_c1eb0640e32e {
            get {
                return ResourceManager.GetString("cfd2f580-7cd1-4006-9e9d-c1eb0640e32e", resourceCulture);
            }
        }
        
        internal static string cff5ddc2_1112_4ef1_8607_efd1506cd7a9 {
            get {
                return ResourceManager.GetString("cff5ddc2-1112-4ef1-8607-efd1506cd7a9", resourceCulture);
            }
        }
        
        internal static string d0026a37_38fa_467c_942b_dba3df9d395b {
            get {
                return ResourceManager.GetString("d0026a37-38fa-467c-942b-dba3df9d395b", resourceCulture);
            }
        }
        
        internal static string d007b596_f067_4403_a9ab_9029b2399f7b {
            get {
                return ResourceManager.GetString("d007b596-f067-4403-a9ab-9029b2399f7b", resourceCulture);
            }
        }
        
        internal static string d008719b_1958_4c44_be23_9313a5a385e3 {
            get {
                return ResourceManager.GetString("d008719b-1958-4c44-be23-9313a5a385e3", resourceCulture);
            }
        }
        
        internal static string d0091c14_d777_4983_8bd8_1078a48d9a4a {
            get {
                return ResourceManager.GetString("d0091c14-d777-4983-8bd8-1078a48d9a4a", resourceCulture);
            }
        }
        
        internal static string d0200e0c_4ba1_4d7b_a595_99caf4f40e78 {
            get {
                return ResourceManager.GetString("d0200e0c-4ba1-4d7b-a595-99caf4f40e78", resourceCulture);
            }
        }
        
        internal static string d0203403_00d4_4e5a_a770_2e08c9deaf0c {
            get {
                return ResourceManager.GetString("d0203403-00d4-4e5a-a770-2e08c9deaf0c", resourceCulture);
            }
        }
        
        internal static string d02a17c3_a9c6_4fc6_8bc3_99b0f2d5ed6d {
            get {
                return ResourceManager.GetString("d02a17c3-a9c6-4fc6-8bc3-99b0f2d5ed6d", resourceCulture);
            }
        }
        
        internal static string d0324ac5_43fd_4158_ae31_a9b3b96f34f8 {
            get {
                return ResourceManager.GetString("d0324ac5-43fd-4158-ae31-a9b3b96f34f8", resourceCulture);
            }
        }
        
        internal static string d034a334_8ad3_43b9_915b_e3f3be8cf135 {
            get {
                return ResourceManager.GetString("d034a334-8ad3-43b9-915b-e3f3be8cf135", resourceCulture);
            }
        }
        
        internal static string d0373e6e_5495_49fa_819a_b52689c39a97 {
            get {
                return ResourceManager.GetString("d0373e6e-5495-49fa-819a-b52689c39a97", resourceCulture);
            }
        }
        
        internal static string d037aa34_7dce_40f9_b764_e2a036251be1 {
            get {
                return ResourceManager.GetString("d037aa34-7dce-40f9-b764-e2a036251be1", resourceCulture);
            }
        }
        
        internal static string d03be36b_028e_450e_acc2_f1b554da8a5f {
            get {
                return ResourceManager.GetString("d03be36b-028e-450e-acc2-f1b554da8a5f", resourceCulture);
            }
        }
        
        internal static string d0423d75_c6aa_4f6c_a514_01bd8404e44c {
            get {
                return ResourceManager.GetString("d0423d75-c6aa-4f6c-a514-01bd8404e44c", resourceCulture);
            }
        }
        
        internal static string d04316d7_8f48_4ce8_8b0b_0e353f1a3cd3 {
            get {
                return ResourceManager.GetString("d04316d7-8f48-4ce8-8b0b-0e353f1a3cd3", resourceCulture);
            }
        }
        
        internal static string d0485cf4_5c20_42c8_af2c_d29fc317c1bc {
            get {
                return ResourceManager.GetString("d0485cf4-5c20-42c8-af2c-d29fc317c1bc", resourceCulture);
            }
        }
        
        internal static string d04dcc0b_4b16_45da_b1b2_9e5d65d47d0a {
            get {
                return ResourceManager.GetString("d04dcc0b-4b16-45da-b1b2-9e5d65d47d0a", resourceCulture);
            }
        }
        
        internal static string d050515a_d914_440f_a5fc_0961cc9186af {
            get {
                return ResourceManager.GetString("d050515a-d914-440f-a5fc-0961cc9186af", resourceCulture);
            }
        }
        
        internal static string d0558394_b154_41a0_ae61_1777c1588729 {
            get {
                return ResourceManager.GetString("d0558394-b154-41a0-ae61-1777c1588729", resourceCulture);
            }
        }
        
        internal static string d059007d_3ede_4fb8_b994_f1a8f37dc301 {
            get {
                return ResourceManager.GetString("d059007d-3ede-4fb8-b994-f1a8f37dc301", resourceCulture);
            }
        }
        
        internal static string d05bcc13_25fb_445b_b49c_4f4dc25a10f7 {
            get {
                return ResourceManager.GetString("d05bcc13-25fb-445b-b49c-4f4dc25a10f7", resourceCulture);
            }
        }
        
        internal static string d069127a_8d14_41b4_b6f2_0d639203c36b {
            get {
                return ResourceManager.GetString("d069127a-8d14-41b4-b6f2-0d639203c36b", resourceCulture);
            }
        }
        
        internal static string d0715d2d_a9d1_49d2_8937_c60e41fecdb7 {
            get {
                return ResourceManager.GetString("d0715d2d-a9d1-49d2-8937-c60e41fecdb7", resourceCulture);
            }
        }
        
        internal static string d0731db9_fa51_480b_96ee_5db0467f62c4 {
            get {
                return ResourceManager.GetString("d0731db9-fa51-480b-96ee-5db0467f62c4", resourceCulture);
            }
        }
        
        internal static string d07402f6_7018_4d31_83f2_a489203a542a {
            get {
                return ResourceManager.GetString("d07402f6-7018-4d31-83f2-a489203a542a", resourceCulture);
            }
        }
        
        internal static string d07dfc7a_f27f_49cf_b660_cd0b854446c0 {
            get {
                return ResourceManager.GetString("d07dfc7a-f27f-49cf-b660-cd0b854446c0", resourceCulture);
            }
        }
        
        internal static string d085b1b4_1827_410b_869f_3c345b6e968a {
            get {
                return ResourceManager.GetString("d085b1b4-1827-410b-869f-3c345b6e968a", resourceCulture);
            }
        }
        
        internal static string d091891a_e6b0_446a_9869_f4b503109e40 {
            get {
                return ResourceManager.GetString("d091891a-e6b0-446a-9869-f4b503109e40", resourceCulture);
            }
        }
        
        internal static string d09407ff_a2dc_45a5_9c17_a3b521cb2fab {
            get {
                return ResourceManager.GetString("d09407ff-a2dc-45a5-9c17-a3b521cb2fab", resourceCulture);
            }
        }
        
        internal static string d09ad5fc_89b3_41e8_aac4_7898a13d7a05 {
            get {
                return ResourceManager.GetString("d09ad5fc-89b3-41e8-aac4-7898a13d7a05", resourceCulture);
            }
        }
        
        internal static string d09e74e9_0c2f_4d98_a259_5f75dabbfd57 {
            get {
                return ResourceManager.GetString("d09e74e9-0c2f-4d98-a259-5f75dabbfd57", resourceCulture);
            }
        }
        
        internal static string d0a2efcc_06af_4d8a_8829_17b39ced7016 {
            get {
                return ResourceManager.GetString("d0a2efcc-06af-4d8a-8829-17b39ced7016", resourceCulture);
            }
        }
        
        internal static string d0a55efd_e6b9_478a_8fda_a8eb7b2e02d3 {
            get {
                return ResourceManager.GetString("d0a55efd-e6b9-478a-8fda-a8eb7b2e02d3", resourceCulture);
            }
        }
        
        internal static string d0ad60ea_cc97_411f_b5cd_f1bd5e913545 {
            get {
                return ResourceManager.GetString("d0ad60ea-cc97-411f-b5cd-f1bd5e913545", resourceCulture);
            }
        }
        
        internal static string d0ae954a_bfb9_494f_8ffe_8438902de40b {
            get {
                return ResourceManager.GetString("d0ae954a-bfb9-494f-8ffe-8438902de40b", resourceCulture);
            }
        }
        
        internal static string d0b621c7_73fe_4895_930d_488c2449f139 {
            get {
                return ResourceManager.GetString("d0b621c7-73fe-4895-930d-488c2449f139", resourceCulture);
            }
        }
        
        internal static string d0b718dd_4433_41dc_b17a_51408a457022 {
            get {
                return ResourceManager.GetString("d0b718dd-4433-41dc-b17a-51408a457022", resourceCulture);
            }
        }
        
        internal static string d0be2572_bfcc_4373_a4ae_b3f2b559e676 {
            get {
                return ResourceManager.GetString("d0be2572-bfcc-4373-a4ae-b3f2b559e676", resourceCulture);
            }
        }
        
        internal static string d0c1f3d0_8a5d_45ff_8fad_75630df34aed {
            get {
                return ResourceManager.GetString("d0c1f3d0-8a5d-45ff-8fad-75630df34aed", resourceCulture);
            }
        }
        
        internal static string d0c4dde7_9501_480e_b26f_9388a4d005a6 {
            get {
                return ResourceManager.GetString("d0c4dde7-9501-480e-b26f-9388a4d005a6", resourceCulture);
            }
        }
        
        internal static string d0cb24cb_7b4e_48f0_8e88_9fece3eb3c6e {
            get {
                return ResourceManager.GetString("d0cb24cb-7b4e-48f0-8e88-9fece3eb3c6e", resourceCulture);
            }
        }
        
        internal static string d0d112a7_bd98_4eac_9165_8f75f8405180 {
            get {
                return ResourceManager.GetString("d0d112a7-bd98-4eac-9165-8f75f8405180", resourceCulture);
            }
        }
        
        internal static string d0d87f56_e073_4107_9eee_5c75e5e8cb0d {
            get {
                return ResourceManager.GetString("d0d87f56-e073-4107-9eee-5c75e5e8cb0d", resourceCulture);
            }
        }
        
        internal static string d0d9e603_0631_40a0_ae03_6a6cba3a477e {
            get {
                return ResourceManager.GetString("d0d9e603-0631-40a0-ae03-6a6cba3a477e", resourceCulture);
            }
        }
        
        internal static string d0e41c8e_1d52_4c25_a4b1_e95e44b78aa1 {
            get {
                return ResourceManager.GetString("d0e41c8e-1d52-4c25-a4b1-e95e44b78aa1", resourceCulture);
            }
        }
        
        internal static string d0e76295_bfde_431d_b9a5_136025191a6d {
            get {
                return ResourceManager.GetString("d0e76295-bfde-431d-b9a5-136025191a6d", resourceCulture);
            }
        }
        
        internal static string d0e80fbe_8c45_4c77_b859_553462d225f3 {
            get {
                return ResourceManager.GetString("d0e80fbe-8c45-4c77-b859-553462d225f3", resourceCulture);
            }
        }
        
        internal static string d0f67296_27b7_4e44_b339_d21643ae164c {
            get {
                return ResourceManager.GetString("d0f67296-27b7-4e44-b339-d21643ae164c", resourceCulture);
            }
        }
        
        internal static string d0fe4d30_6c8e_4597_81a0_3a8398717a00 {
            get {
                return ResourceManager.GetString("d0fe4d30-6c8e-4597-81a0-3a8398717a00", resourceCulture);
            }
        }
        
        internal static string d0ffd983_d83c_4ee5_b01c_4afa1f5b1f4b {
            get {
                return ResourceManager.GetString("d0ffd983-d83c-4ee5-b01c-4afa1f5b1f4b", resourceCulture);
            }
        }
        
        internal static string d10963e6_4554_4d94_b9da_d96aaa895046 {
            get {
                return ResourceManager.GetString("d10963e6-4554-4d94-b9da-d96aaa895046", resourceCulture);
            }
        }
        
        internal static string d113847d_ea4c_481f_8729_51c9659d7308 {
            get {
                return ResourceManager.GetString("d113847d-ea4c-481f-8729-51c9659d7308", resourceCulture);
            }
        }
        
        internal static string d120bd01_81b0_41df_9cab_605a696cbe29 {
            get {
                return ResourceManager.GetString("d120bd01-81b0-41df-9cab-605a696cbe29", resourceCulture);
            }
        }
        
        internal static string d122b5dd_b935_45ea_b3d3_edc429d9d1b4 {
            get {
                return ResourceManager.GetString("d122b5dd-b935-45ea-b3d3-edc429d9d1b4", resourceCulture);
            }
        }
        
        internal static string d14d48f6_76e4_4948_ad8b_afa2d768b077 {
            get {
                return ResourceManager.GetString("d14d48f6-76e4-4948-ad8b-afa2d768b077", resourceCulture);
            }
        }
        
        internal static string d15430b3_e455_4f91_a4a2_d6ffb35f902c {
            get {
                return ResourceManager.GetString("d15430b3-e455-4f91-a4a2-d6ffb35f902c", resourceCulture);
            }
        }
        
        internal static string d157cc15_8249_4ebb_ae46_da726787e595 {
            get {
                return ResourceManager.GetString("d157cc15-8249-4ebb-ae46-da726787e595", resourceCulture);
            }
        }
        
        internal static string d15ca864_97ab_47e9_81c6_adf8e57434ec {
            get {
                return ResourceManager.GetString("d15ca864-97ab-47e9-81c6-adf8e57434ec", resourceCulture);
            }
        }
        
        internal static string d16ac18c_991b_4a00_943c_912a33fb88a3 {
            get {
                return ResourceManager.GetString("d16ac18c-991b-4a00-943c-912a33fb88a3", resourceCulture);
            }
        }
        
        internal static string d16b22b3_3fbc_4ddf_b055_322659f5ec88 {
            get {
                return ResourceManager.GetString("d16b22b3-3fbc-4ddf-b055-322659f5ec88", resourceCulture);
            }
        }
        
        internal static string d1737a51_0e8d_4be9_9605_eaba1a53ca95 {
            get {
                return ResourceManager.GetString("d1737a51-0e8d-4be9-9605-eaba1a53ca95", resourceCulture);
            }
        }
        
        internal static string d1759aa1_0f53_4a3b_9359_8a097a7025b5 {
            get {
                return ResourceManager.GetString("d1759aa1-0f53-4a3b-9359-8a097a7025b5", resourceCulture);
            }
        }
        
        internal static string d1771d15_10be_4266_a078_1fb50ea52152 {
            get {
                return ResourceManager.GetString("d1771d15-10be-4266-a078-1fb50ea52152", resourceCulture);
            }
        }
        
        internal static string d177dc17_5cc1_4f9b_aa3b_d988b2faf3a7 {
            get {
                return ResourceManager.GetString("d177dc17-5cc1-4f9b-aa3b-d988b2faf3a7", resourceCulture);
            }
        }
        
        internal static string d193d808_2676_4d55_9a40_d76d15b0ec60 {
            get {
                return ResourceManager.GetString("d193d808-2676-4d55-9a40-d76d15b0ec60", resourceCulture);
            }
        }
        
        internal static string d195169f_42b7_4dd6_9c38_9f07cc81bae0 {
            get {
                return ResourceManager.GetString("d195169f-42b7-4dd6-9c38-9f07cc81bae0", resourceCulture);
            }
        }
        
        internal static string d1966ea0_cd3a_43c3_ba0c_f494d5fefcda {
            get {
                return ResourceManager.GetString("d1966ea0-cd3a-43c3-ba0c-f494d5fefcda", resourceCulture);
            }
        }
        
        internal static string d19989e2_d484_4711_9ddf_47b0238fb2e1 {
            get {
                return ResourceManager.GetString("d19989e2-d484-4711-9ddf-47b0238fb2e1", resourceCulture);
            }
        }
        
        internal static string d19ec215_09e0_4efc_9fbc_691a3077bb8b {
            get {
                return ResourceManager.GetString("d19ec215-09e0-4efc-9fbc-691a3077bb8b", resourceCulture);
            }
        }
        
        internal static string d1a31530_b2fd_433a_aa21_4dcb6f0ef04a {
            get {
                return ResourceManager.GetString("d1a31530-b2fd-433a-aa21-4dcb6f0ef04a", resourceCulture);
            }
        }

    }

}
