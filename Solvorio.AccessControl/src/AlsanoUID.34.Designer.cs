namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _8744735f_c26a_4a34_a7db_494c453a7d92 {
            get {
                return ResourceManager.GetString("8744735f-c26a-4a34-a7db-494c453a7d92", resourceCulture);
            }
        }
        
        internal static string _8759bbc2_c5c5_4875_b462_2ca7e8658568 {
            get {
                return ResourceManager.GetString("8759bbc2-c5c5-4875-b462-2ca7e8658568", resourceCulture);
            }
        }
        
        internal static string _875f12a3_841e_4612_b55d_9dfb8e5678ac {
            get {
                return ResourceManager.GetString("875f12a3-841e-4612-b55d-9dfb8e5678ac", resourceCulture);
            }
        }
        
        internal static string _8763336b_73f8_4017_9ffb_6405dcb650d7 {
            get {
                return ResourceManager.GetString("8763336b-73f8-4017-9ffb-6405dcb650d7", resourceCulture);
            }
        }
        
        internal static string _87640e16_a659_40f0_806d_28a39a2faddd {
            get {
                return ResourceManager.GetString("87640e16-a659-40f0-806d-28a39a2faddd", resourceCulture);
            }
        }
        
        internal static string _87749bc3_ac72_404b_9131_ad22281bfe87 {
            get {
                return ResourceManager.GetString("87749bc3-ac72-404b-9131-ad22281bfe87", resourceCulture);
            }
        }
        
        internal static string _877656dc_2123_41cc_81f6_7280c737dc29 {
            get {
                return ResourceManager.GetString("877656dc-2123-41cc-81f6-7280c737dc29", resourceCulture);
            }
        }
        
        internal static string _877828f8_a4a0_482e_a0ad_5989d43b8872 {
            get {
                return ResourceManager.GetString("877828f8-a4a0-482e-a0ad-5989d43b8872", resourceCulture);
            }
        }
        
        internal static string _877a5d69_8eaf_4dda_97d3_3cb9dec9f609 {
            get {
                return ResourceManager.GetString("877a5d69-8eaf-4dda-97d3-3cb9dec9f609", resourceCulture);
            }
        }
        
        internal static string _877b6357_c7d1_425f_bcde_6d7eb0889914 {
            get {
                return ResourceManager.GetString("877b6357-c7d1-425f-bcde-6d7eb0889914", resourceCulture);
            }
        }
        
        internal static string _877d0cb7_a770_4106_9373_c7f39cd7c4ae {
            get {
                return ResourceManager.GetString("877d0cb7-a770-4106-9373-c7f39cd7c4ae", resourceCulture);
            }
        }
        
        internal static string _877f3bc3_d98a_47e5_ace0_cb7b8161380d {
            get {
                return ResourceManager.GetString("877f3bc3-d98a-47e5-ace0-cb7b8161380d", resourceCulture);
            }
        }
        
        internal static string _8781f1e1_d97b_4dad_9ed0_a77091a5e221 {
            get {
                return ResourceManager.GetString("8781f1e1-d97b-4dad-9ed0-a77091a5e221", resourceCulture);
            }
        }
        
        internal static string _87a770e5_2a53_49c4_af4e_1daae3fcafa8 {
            get {
                return ResourceManager.GetString("87a770e5-2a53-49c4-af4e-1daae3fcafa8", resourceCulture);
            }
        }
        
        internal static string _87aed155_c2ae_47fa_b2f3_1eae010e59eb {
            get {
                return ResourceManager.GetString("87aed155-c2ae-47fa-b2f3-1eae010e59eb", resourceCulture);
            }
        }
        
        internal static string _87b0bf2b_e6e2_4cc5_a45b_a929c26d5197 {
            get {
                return ResourceManager.GetString("87b0bf2b-e6e2-4cc5-a45b-a929c26d5197", resourceCulture);
            }
        }
        
        internal static string _87b45757_4681_4628_ac42_14d5add0ca1f {
            get {
                return ResourceManager.GetString("87b45757-4681-4628-ac42-14d5add0ca1f", resourceCulture);
            }
        }
        
        internal static string _87b74196_974a_4cc0_91ea_38aec55abba7 {
            get {
                return ResourceManager.GetString("87b74196-974a-4cc0-91ea-38aec55abba7", resourceCulture);
            }
        }
        
        internal static string _87b75b3a_002d_4bf4_885f_0951873e2395 {
            get {
                return ResourceManager.GetString("87b75b3a-002d-4bf4-885f-0951873e2395", resourceCulture);
            }
        }
        
        internal static string _87b7c979_135c_41c5_97c8_c555843087d5 {
            get {
                return ResourceManager.GetString("87b7c979-135c-41c5-97c8-c555843087d5", resourceCulture);
            }
        }
        
        internal static string _87c3397d_f4bb_4c79_be8b_68a248566802 {
            get {
                return ResourceManager.GetString("87c3397d-f4bb-4c79-be8b-68a248566802", resourceCulture);
            }
        }
        
        internal static string _87c3ac1c_2dbe_4c29_9a15_9346cec9c147 {
            get {
                return ResourceManager.GetString("87c3ac1c-2dbe-4c29-9a15-9346cec9c147", resourceCulture);
            }
        }
        
        internal static string _87cbc97c_ec4a_4bb5_9bd7_518334a664d1 {
            get {
                return ResourceManager.GetString("87cbc97c-ec4a-4bb5-9bd7-518334a664d1", resourceCulture);
            }
        }
        
        internal static string _87d190e8_db3d_4e01_8e53_ce09b04e74d3 {
            get {
                return ResourceManager.GetString("87d190e8-db3d-4e01-8e53-ce09b04e74d3", resourceCulture);
            }
        }
        
        internal static string _87d77ee0_d4b3_44b5_a2ac_f0258b59e4f5 {
            get {
                return ResourceManager.GetString("87d77ee0-d4b3-44b5-a2ac-f0258b59e4f5", resourceCulture);
            }
        }
        
        internal static string _87dbc033_0911_436c_b5a2_cdb4e4ecdf77 {
            get {
                return ResourceManager.GetString("87dbc033-0911-436c-b5a2-cdb4e4ecdf77", resourceCulture);
            }
        }
        
        internal static string _87df7087_993f_48b0_87ee_8707e42f0ab7 {
            get {
                return ResourceManager.GetString("87df7087-993f-48b0-87ee-8707e42f0ab7", resourceCulture);
            }
        }
        
        internal static string _87e30235_8f87_4a75_b77c_1cbf938c630a {
            get {
                return ResourceManager.GetString("87e30235-8f87-4a75-b77c-1cbf938c630a", resourceCulture);
            }
        }
        
        internal static string _87e3c37f_ac75_4b5b_a77c_1548164d6a68 {
            get {
                return ResourceManager.GetString("87e3c37f-ac75-4b5b-a77c-1548164d6a68", resourceCulture);
            }
        }
        
        internal static string _87ea969a_f8d2_4d21_9785_f647a51f3353 {
            get {
                return ResourceManager.GetString("87ea969a-f8d2-4d21-9785-f647a51f3353", resourceCulture);
            }
        }
        
        internal static string _87f2af9d_576e_484f_95dc_325d118b0d32 {
            get {
                return ResourceManager.GetString("87f2af9d-576e-484f-95dc-325d118b0d32", resourceCulture);
            }
        }
        
        internal static string _87f47dc4_cf0b_4602_b8e4_91224d099122 {
            get {
                return ResourceManager.GetString("87f47dc4-cf0b-4602-b8e4-91224d099122", resourceCulture);
            }
        }
        
        internal static string _87f5c95b_aeff_4500_b1ff_5a86e8827411 {
            get {
                return ResourceManager.GetString("87f5c95b-aeff-4500-b1ff-5a86e8827411", resourceCulture);
            }
        }
        
        internal static string _87f62e96_c057_419b_9a73_62accf2ae791 {
            get {
                return ResourceManager.GetString("87f62e96-c057-419b-9a73-62accf2ae791", resourceCulture);
            }
        }
        
        internal static string _87f91bf6_4b67_4e5b_9087_0f85aad478cf {
            get {
                return ResourceManager.GetString("87f91bf6-4b67-4e5b-9087-0f85aad478cf", resourceCulture);
            }
        }
        
        internal static string _87fb7a42_8cfc_496f_ad33_3ca187efd178 {
            get {
                return ResourceManager.GetString("87fb7a42-8cfc-496f-ad33-3ca187efd178", resourceCulture);
            }
        }
        
        internal static string _87fd81e8_ee44_4267_9d55_de1820ff539b {
            get {
                return ResourceManager.GetString("87fd81e8-ee44-4267-9d55-de1820ff539b", resourceCulture);
            }
        }
        
        internal static string _87fe2ec8_14cc_468e_b145_f6f0d34141a4 {
            get {
                return ResourceManager.GetString("87fe2ec8-14cc-468e-b145-f6f0d34141a4", resourceCulture);
            }
        }
        
        internal static string _880cd3b7_df6b_4461_b84c_b7280fefb415 {
            get {
                return ResourceManager.GetString("880cd3b7-df6b-4461-b84c-b7280fefb415", resourceCulture);
            }
        }
        
        internal static string _88120923_8a37_4dd9_8081_7f59473d092b {
            get {
                return ResourceManager.GetString("88120923-8a37-4dd9-8081-7f59473d092b", resourceCulture);
            }
        }
        
        internal static string _8813d443_a1b8_496e_bfde_c44db633a0b2 {
            get {
                return ResourceManager.GetString("8813d443-a1b8-496e-bfde-c44db633a0b2", resourceCulture);
            }
        }
        
        internal static string _8817e872_042c_45f0_8ff7_0db086f38cb5 {
            get {
                return ResourceManager.GetString("8817e872-042c-45f0-8ff7-0db086f38cb5", resourceCulture);
            }
        }
        
        internal static string _8821c122_8934_4f5a_a575_b9b51fbf6123 {
            get {
                return ResourceManager.GetString("8821c122-8934-4f5a-a575-b9b51fbf6123", resourceCulture);
            }
        }
        
        internal static string _8825f559_0bad_4a1d_b0e6_bd78d39211a3 {
            get {
                return ResourceManager.GetString("8825f559-0bad-4a1d-b0e6-bd78d39211a3", resourceCulture);
            }
        }
        
        internal static string _88280a94_74bc_4ab1_bb96_bfe152e88f51 {
            get {
                return ResourceManager.GetString("88280a94-74bc-4ab1-bb96-bfe152e88f51", resourceCulture);
            }
        }
        
        internal static string _882f7e51_0d52_4a65_8602_91a8ca413807 {
            get {
                return ResourceManager.GetString("882f7e51-0d52-4a65-8602-91a8ca413807", resourceCulture);
            }
        }
        
        internal static string _8830e38d_a247_4e76_8888_e6acc1df28ee {
            get {
                return ResourceManager.GetString("8830e38d-a247-4e76-8888-e6acc1df28ee", resourceCulture);
            }
        }
        
        internal static string _8832254d_b97a_475f_88e1_f3129606fbbd {
            get {
                return ResourceManager.GetString("8832254d-b97a-475f-88e1-f3129606fbbd", resourceCulture);
            }
        }
        
        internal static string _883e81f8_d175_4bca_84d2_a186476424bc {
            get {
                return ResourceManager.GetString("883e81f8-d175-4bca-84d2-a186476424bc", resourceCulture);
            }
        }
        
        internal static string _88461776_af12_4d56_bad6_8043948b16da {
            get {
                return ResourceManager.GetString("88461776-af12-4d56-bad6-8043948b16da", resourceCulture);
            }
        }
        
        internal static string _8849835f_4dd4_449b_ba74_f6ccb0ca0e58 {
            get {
                return ResourceManager.GetString("8849835f-4dd4-449b-ba74-f6ccb0ca0e58", resourceCulture);
            }
        }
        
        internal static string _884e1c28_297b_4bc4_8796_d64ed258c745 {
            get {
                return ResourceManager.GetString("884e1c28-297b-4bc4-8796-d64ed258c745", resourceCulture);
            }
        }
        
        internal static string _8852777d_b88e_4d1c_bfd1_1465b271273e {
            get {
                return ResourceManager.GetString("8852777d-b88e-4d1c-bfd1-1465b271273e", resourceCulture);
            }
        }
        
        internal static string _885450db_6fea_4a99_a98b_f3e041bd90da {
            get {
                return ResourceManager.GetString("885450db-6fea-4a99-a98b-f3e041bd90da", resourceCulture);
            }
        }
        
        internal static string _885a5bef_c29b_4375_a9b1_562ec9324a6e {
            get {
                return ResourceManager.GetString("885a5bef-c29b-4375-a9b1-562ec9324a6e", resourceCulture);
            }
        }
        
        internal static string _885c4985_db3d_4e2f_bb7a_45c0352d86c6 {
            get {
                return ResourceManager.GetString("885c4985-db3d-4e2f-bb7a-45c0352d86c6", resourceCulture);
            }
        }
        
        internal static string _8867cfdb_ddfc_41d6_b4df_0249bdfa76ce {
            get {
                return ResourceManager.GetString("8867cfdb-ddfc-41d6-b4df-0249bdfa76ce", resourceCulture);
            }
        }
        
        internal static string _886a17b4_34e7_4f38_89dc_49dfb28506d9 {
            get {
                return ResourceManager.GetString("886a17b4-34e7-4f38-89dc-49dfb28506d9", resourceCulture);
            }
        }
        
        internal static string _8872fcef_b11c_473d_8cdd_32ba10905a13 {
            get {
                return ResourceManager.GetString("8872fcef-b11c-473d-8cdd-32ba10905a13", resourceCulture);
            }
        }
        
        internal static string _8874789d_3725_4fb6_a7fc_b3b9765a79cb {
            get {
                return ResourceManager.GetString("8874789d-3725-4fb6-a7fc-b3b9765a79cb", resourceCulture);
            }
        }
        
        internal static string _887b0e00_986d_483a_b0f0_b8f163f264b9 {
            get {
                return ResourceManager.GetString("887b0e00-986d-483a-b0f0-b8f163f264b9", resourceCulture);
            }
        }
        
        internal static string _888ddd73_0df8_40cf_a6c7_fbbf55eb81e9 {
            get {
                return ResourceManager.GetString("888ddd73-0df8-40cf-a6c7-fbbf55eb81e9", resourceCulture);
            }
        }
        
        internal static string _8898c6ee_e2fa_4c51_b157_fdc91dbfafbd {
            get {
                return ResourceManager.GetString("8898c6ee-e2fa-4c51-b157-fdc91dbfafbd", resourceCulture);
            }
        }
        
        internal static string _889d7561_f625_4e31_97a1_4d7efa266c58 {
            get {
                return ResourceManager.GetString("889d7561-f625-4e31-97a1-4d7efa266c58", resourceCulture);
            }
        }
        
        internal static string _889ea5e0_fb87_4381_89f4_a0f0cbfdc9a2 {
            get {
                return ResourceManager.GetString("889ea5e0-fb87-4381-89f4-a0f0cbfdc9a2", resourceCulture);
            }
        }
        
        internal static string _889f65cd_54dc_40e0_bd4b_6c829402bcb2 {
            get {
                return ResourceManager.GetString("889f65cd-54dc-40e0-bd4b-6c829402bcb2", resourceCulture);
            }
        }
        
        internal static string _88b324aa_b1b5_4be7_85eb_36d041808d44 {
            get {
                return ResourceManager.GetString("88b324aa-b1b5-4be7-85eb-36d041808d44", resourceCulture);
            }
        }
        
        internal static string _88b43e30_f47a_4843_b881_e9ad886f3135 {
            get {
                return ResourceManager.GetString("88b43e30-f47a-4843-b881-e9ad886f3135", resourceCulture);
            }
        }
        
        internal static string _88c09354_93ec_44e7_b250_a19f6a6cc23f {
            get {
                return ResourceManager.GetString("88c09354-93ec-44e7-b250-a19f6a6cc23f", resourceCulture);
            }
        }
        
        internal static string _88dea9d0_dc6e_449c_8cc8_0135139ba8bc {
            get {
                return ResourceManager.GetString("88dea9d0-dc6e-449c-8cc8-0135139ba8bc", resourceCulture);
            }
        }
        
        internal static string _88e53b8c_d5a3_4c5b_a3a3_503f12862d7f {
            get {
                return ResourceManager.GetString("88e53b8c-d5a3-4c5b-a3a3-503f12862d7f", resourceCulture);
            }
        }
        
        internal static string _88e5f73a_a23e_454f_a460_4ef47e417ea6 {
            get {
                return ResourceManager.GetString("88e5f73a-a23e-454f-a460-4ef47e417ea6", resourceCulture);
            }
        }
        
        internal static string _88e98e50_e80f_4285_aa41_6a20baeb0d18 {
            get {
                return ResourceManager.GetString("88e98e50-e80f-4285-aa41-6a20baeb0d18", resourceCulture);
            }
        }
        
        internal static string _88f5079e_5d23_43ca_8fb4_10dff8dfbce8 {
            get {
                return ResourceManager.GetString("88f5079e-5d23-43ca-8fb4-10dff8dfbce8", resourceCulture);
            }
        }
        
        internal static string _88f84b42_bd33_41a6_aba0_5eb3976d1c01 {
            get {
                return ResourceManager.GetString("88f84b42-bd33-41a6-aba0-5eb3976d1c01", resourceCulture);
            }
        }
        
        internal static string _88fa58cd_e193_464c_b318_4d12001e49f3 {
            get {
                return ResourceManager.GetString("88fa58cd-e193-464c-b318-4d12001e49f3", resourceCulture);
            }
        }
        
        internal static string _890004a9_afad_4235_b560_683b60120414 {
            get {
                return ResourceManager.GetString("890004a9-afad-4235-b560-683b60120414", resourceCulture);
            }
        }
        
        internal static string _8900694b_af5a_4a7a_863b_377661c6fad1 {
            get {
                return ResourceManager.GetString("8900694b-af5a-4a7a-863b-377661c6fad1", resourceCulture);
            }
        }
        
        internal static string _89024375_b16a_4d9a_a237_9cc7fea353d3 {
            get {
                return ResourceManager.GetString("89024375-b16a-4d9a-a237-9cc7fea353d3", resourceCulture);
            }
        }
        
        internal static string _8914dce1_06d5_4cea_9e0b_eebb719c3522 {
            get {
                return ResourceManager.GetString("8914dce1-06d5-4cea-9e0b-eebb719c3522", resourceCulture);
            }
        }
        
        internal static string _8918c598_23b4_423e_b27e_585c117de497 {
            get {
                return ResourceManager.GetString("8918c598-23b4-423e-b27e-585c117de497", resourceCulture);
            }
        }
        
        internal static string _891b6ebd_85cc_4f0f_af4e_adb95dffbd64 {
            get {
                return ResourceManager.GetString("891b6ebd-85cc-4f0f-af4e-adb95dffbd64", resourceCulture);
            }
        }
        
        internal static string _892754e7_0e71_4702_a34d_d8c540f58fb8 {
            get {
                return ResourceManager.GetString("892754e7-0e71-4702-a34d-d8c540f58fb8", resourceCulture);
            }
        }
        
        internal static string _89297065_52dd_47f2_b803_b3876fa847b5 {
            get {
                return ResourceManager.GetString("89297065-52dd-47f2-b803-b3876fa847b5", resourceCulture);
            }
        }
        
        internal static string _89310baf_8f5d_44f5_81da_545329b767fe {
            get {
                return ResourceManager.GetString("89310baf-8f5d-44f5-81da-545329b767fe", resourceCulture);
            }
        }
        
        internal static string _8936e9b6_0586_4e2a_b299_aa169ffcef9b {
            get {
                return ResourceManager.GetString("8936e9b6-0586-4e2a-b299-aa169ffcef9b", resourceCulture);
            }
        }
        
        internal static string _89383f2f_f572_4fc2_aa64_1dd9b7b5d8e3 {
            get {
                return ResourceManager.GetString("89383f2f-f572-4fc2-aa64-1dd9b7b5d8e3", resourceCulture);
            }
        }
        
        internal static string _8938dbef_ccf7_4a23_be9b_fa5fa59fa23f {
            get {
                return ResourceManager.GetString("8938dbef-ccf7-4a23-be9b-fa5fa59fa23f", resourceCulture);
            }
        }
        
        internal static string _8939b59d_7aed_4f6c_b0c2_3477b802964a {
            get {
                return ResourceManager.GetString("8939b59d-7aed-4f6c-b0c2-3477b802964a", resourceCulture);
            }
        }
        
        internal static string _893caa12_7b86_438c_af65_39638d60a51f {
            get {
                return ResourceManager.GetString("893caa12-7b86-438c-af65-39638d60a51f", resourceCulture);
            }
        }
        
        internal static string _893f8598_8de1_407f_a898_1f1fbc02b8ae {
            get {
                return ResourceManager.GetString("893f8598-8de1-407f-a898-1f1fbc02b8ae", resourceCulture);
            }
        }
        
        internal static string _894af542_74bb_4b02_a5a6_d148201b7ec3 {
            get {
                return ResourceManager.GetString("894af542-74bb-4b02-a5a6-d148201b7ec3", resourceCulture);
            }
        }
        
        internal static string _895058b1_6964_4f49_aad1_97d6743102a1 {
            get {
                return ResourceManager.GetString("895058b1-6964-4f49-aad1-97d6743102a1", resourceCulture);
            }
        }
        
        internal static string _89545340_2e2b_4411_8b3c_450a530cb792 {
            get {
                return ResourceManager.GetString("89545340-2e2b-4411-8b3c-450a530cb792", resourceCulture);
            }
        }
        
        internal static string _895c738a_e92a_4601_9b3b_f5905e464e83 {
            get {
                return ResourceManager.GetString("895c738a-e92a-4601-9b3b-f5905e464e83", resourceCulture);
            }
        }
        
        internal static string _8961422b_af9b_4107_ac74_8cdc0a3e5513 {
            get {
                return ResourceManager.GetString("8961422b-af9b-4107-ac74-8cdc0a3e5513", resourceCulture);
            }
        }
        
        internal static string _8961ab6f_858c_4375_abc4_a8f1075df31b {
            get {
                return ResourceManager.GetString("8961ab6f-858c-4375-abc4-a8f1075df31b", resourceCulture);
            }
        }
        
        internal static string _896722bf_4f10_4da3_b4cf_0da9c5d76cb4 {
            get {
                return ResourceManager.GetString("896722bf-4f10-4da3-b4cf-0da9c5d76cb4", resourceCulture);
            }
        }
        
        internal static string _896999b2_ce62_4d22_bc49_9d00fbedd685 {
            get {
                return ResourceManager.GetString("896999b2-ce62-4d22-bc49-9d00fbedd685", resourceCulture);
            }
        }
        
        internal static string _897ac7a5_3654_4ed4_a057_37973d3b1b73 {
            get {
                return ResourceManager.GetString("897ac7a5-3654-4ed4-a057-37973d3b1b73", resourceCulture);
            }
        }
        
        internal static string _89870ff2_0fac_4f55_8032_de1cebdef83b {
            get {
                return ResourceManager.GetString("89870ff2-0fac-4f55-8032-de1cebdef83b", resourceCulture);
            }
        }
        
        internal static string _898799ba_1cc3_47a6_85ab_bc818f3c0bc3 {
            get {
                return ResourceManager.GetString("898799ba-1cc3-47a6-85ab-bc818f3c0bc3", resourceCulture);
            }
        }
        
        internal static string _89888118_a67a_4052_9563_966486e484b1 {
            get {
                return ResourceManager.GetString("89888118-a67a-4052-9563-966486e484b1", resourceCulture);
            }
        }
        
        internal static string _8995c2fe_1333_4824_b651_6af486a17bff {
            get {
                return ResourceManager.GetString("8995c2fe-1333-4824-b651-6af486a17bff", resourceCulture);
            }
        }
        
        internal static string _89a81b78_76e5_4a98_bf4e_c93c21a9975a {
            get {
                return ResourceManager.GetString("89a81b78-76e5-4a98-bf4e-c93c21a9975a", resourceCulture);
            }
        }
        
        internal static string _89ab9706_c525_4c47_9274_9344676ba244 {
            get {
                return ResourceManager.GetString("89ab9706-c525-4c47-9274-9344676ba244", resourceCulture);
            }
        }
        
        internal static string _89b976f5_e805_4c48_a731_020f9ee9cdaa {
            get {
                return ResourceManager.GetString("89b976f5-e805-4c48-a731-020f9ee9cdaa", resourceCulture);
            }
        }
        
        internal static string _89bfb6ad_06fb_4585_bb6b_5cad9fd1bc84 {
            get {
                return ResourceManager.GetString("89bfb6ad-06fb-4585-bb6b-5cad9fd1bc84", resourceCulture);
            }
        }
        
        internal static string _89c1bf9c_4a8a_4e34_aa59_82eebe1ae2dd {
            get {
                return ResourceManager.GetString("89c1bf9c-4a8a-4e34-aa59-82eebe1ae2dd", resourceCulture);
            }
        }
        
        internal static string _89c3fcac_d4b9_40f7_88c7_b7bfa142d841 {
            get {
                return ResourceManager.GetString("89c3fcac-d4b9-40f7-88c7-b7bfa142d841", resourceCulture);
            }
        }
        
        internal static string _89c8fccd_b669_4ad8_8885_22b7e15cf417 {
            get {
                return ResourceManager.GetString("89c8fccd-b669-4ad8-8885-22b7e15cf417", resourceCulture);
            }
        }
        
        internal static string _89d86568_736a_4ccf_9720_25dd9260d4be {
            get {
                return ResourceManager.GetString("89d86568-736a-4ccf-9720-25dd9260d4be", resourceCulture);
            }
        }
        
        internal static string _89e4bc74_d9c7_4755_b2ab_8ff99ff4f49a {
            get {
                return ResourceManager.GetString("89e4bc74-d9c7-4755-b2ab-8ff99ff4f49a", resourceCulture);
            }
        }
        
        internal static string _89e4d038_8600_4b01_b5c2_2c533bfe2971 {
            get {
                return ResourceManager.GetString("89e4d038-8600-4b01-b5c2-2c533bfe2971", resourceCulture);
            }
        }
        
        internal static string _89ef9c85_27c7_4536_8b04_1c49beb896ff {
            get {
                return ResourceManager.GetString("89ef9c85-27c7-4536-8b04-1c49beb896ff", resourceCulture);
            }
        }
        
        internal static string _89f6de46_7996_492d_a75b_f33443eba70a {
            get {
                return ResourceManager.GetString("89f6de46-7996-492d-a75b-f33443eba70a", resourceCulture);
            }
        }
        
        internal static string _89f8bf6a_8c33_47a3_abc2_02a4c8292572 {
            get {
                return ResourceManager.GetString("89f8bf6a-8c33-47a3-abc2-02a4c8292572", resourceCulture);
            }
        }
        
        internal static string _89fa229e_ff5a_4384_9423_3f43aa79d220 {
            get {
                return ResourceManager.GetString("89fa229e-ff5a-4384-9423-3f43aa79d220", resourceCulture);
            }
        }
        
        internal static string _8a0395c0_a9e0_4082_aff4_cc0e62ea3d2e {
            get {
                return ResourceManager.GetString("8a0395c0-a9e0-4082-aff4-cc0e62ea3d2e", resourceCulture);
            }
        }
        
        internal static string _8a133124_7f7e_4eca_ac82_c4fdc01530b1 {
            get {
                return ResourceManager.GetString("8a133124-7f7e-4eca-ac82-c4fdc01530b1", resourceCulture);
            }
        }
        
        internal static string _8a186750_2ffc_4399_9fc4_a216d5ef476c {
            get {
                return ResourceManager.GetString("8a186750-2ffc-4399-9fc4-a216d5ef476c", resourceCulture);
            }
        }
        
        internal static string _8a229d16_7478_4f00_b3a6_df92427fdee6 {
            get {
                return ResourceManager.GetString("8a229d16-7478-4f00-b3a6-df92427fdee6", resourceCulture);
            }
        }
        
        internal static string _8a22b5e3_b456_4450_879f_010137dafbb0 {
            get {
                return ResourceManager.GetString("8a22b5e3-b456-4450-879f-010137dafbb0", resourceCulture);
            }
        }
        
        internal static string _8a3eabd3_c00b_42fb_8e4b_6da0d3586803 {
            get {
                return ResourceManager.GetString("8a3eabd3-c00b-42fb-8e4b-6da0d3586803", resourceCulture);
            }
        }
        
        internal static string _8a49d810_2755_4b42_95f3_972420686a50 {
            get {
                return ResourceManager.GetString("8a49d810-2755-4b42-95f3-972420686a50", resourceCulture);
            }
        }
        
        internal static string _8a4f6456_39c4_4937_beec_027c9960acbb {
            get {
                return ResourceManager.GetString("8a4f6456-39c4-4937-beec-027c9960acbb", resourceCulture);
            }
        }
        
        internal static string _8a57797b_41af_4374_a531_1f2d90b5d95e {
            get {
                return ResourceManager.GetString("8a57797b-41af-4374-a531-1f2d90b5d95e", resourceCulture);
            }
        }
        
        internal static string _8a64760b_5df8_478d_8ae2_41e8227a4546 {
            get {
                return ResourceManager.GetString("8a64760b-5df8-478d-8ae2-41e8227a4546", resourceCulture);
            }
        }
        
        internal static string _8a68745e_03f6_400c_960a_75bb1234140e {
            get {
                return ResourceManager.GetString("8a68745e-03f6-400c-960a-75bb1234140e", resourceCulture);
            }
        }
        
        internal static string _8a6ebc2f_8568_4348_b15c_29bbe9de82e6 {
            get {
                return ResourceManager.GetString("8a6ebc2f-8568-4348-b15c-29bbe9de82e6", resourceCulture);
            }
        }
        
        internal static string _8a7a711c_7539_487c_b447_e05a0e56cba9 {
            get {
                return ResourceManager.GetString("8a7a711c-7539-487c-b447-e05a0e56cba9", resourceCulture);
            }
        }
        
        internal static string _8a7ae0af_672c_441a_b2e8_e4a6f2f5a87f {
            get {
                return ResourceManager.GetString("8a7ae0af-672c-441a-b2e8-e4a6f2f5a87f", resourceCulture);
            }
        }
        
        internal static string _8a81438e_3e3d_4cc8_9084_7f2e67ece3ba {
            get {
                return ResourceManager.GetString("8a81438e-3e3d-4cc8-9084-7f2e67ece3ba", resourceCulture);
            }
        }
        
        internal static string _8a86a93d_1a25_401b_a4b1_82a95f09134d {
            get {
                return ResourceManager.GetString("8a86a93d-1a25-401b-a4b1-82a95f09134d", resourceCulture);
            }
        }
        
        internal static string _8a9019e6_a764_44c9_8707_376dbf8210b2 {
            get {
                return ResourceManager.GetString("8a9019e6-a764-44c9-8707-376dbf8210b2", resourceCulture);
            }
        }
        
        internal static string _8a91f207_f96b_4988_9e91_ec578c84adfd {
            get {
                return ResourceManager.GetString("8a91f207-f96b-4988-9e91-ec578c84adfd", resourceCulture);
            }
        }
        
        internal static string _8a9779be_04e4_42fe_8051_da35223d03fe {
            get {
                return ResourceManager.GetString("8a9779be-04e4-42fe-8051-da35223d03fe", resourceCulture);
            }
        }
        
        internal static string _8aa39cf1_8685_480a_a62b_c07083a89c38 {
            get {
                return ResourceManager.GetString("8aa39cf1-8685-480a-a62b-c07083a89c38", resourceCulture);
            }
        }
        
        internal static string _8aa729c0_cbbd_4f53_be89_19c6b578276d {
            get {
                return ResourceManager.GetString("8aa729c0-cbbd-4f53-be89-19c6b578276d", resourceCulture);
            }
        }
        
        internal static string _8aac16d4_a664_48f5_8854_3c567864294d {
            get {
                return ResourceManager.GetString("8aac16d4-a664-48f5-8854-3c567864294d", resourceCulture);
            }
        }
        
        internal static string _8ab3639d_eba0_4cf2_a73b_8d0dd53042ae {
            get {
                return ResourceManager.GetString("8ab3639d-eba0-4cf2-a73b-8d0dd53042ae", resourceCulture);
            }
        }
        
        internal static string _8ab7fc83_9427_4b24_97c0_0a8855fdabb0 {
            get {
                return ResourceManager.GetString("8ab7fc83-9427-4b24-97c0-0a8855fdabb0", resourceCulture);
            }
        }
    }
}
