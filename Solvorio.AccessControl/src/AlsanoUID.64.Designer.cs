namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string f6d6d247_22d6_49f0_92ec_dfe2ba435865 {
            get {
                return ResourceManager.GetString("f6d6d247-22d6-49f0-92ec-dfe2ba435865", resourceCulture);
            }
        }
        
        internal static string f6d8a895_88bb_4bb1_8b06_f8fe8737cbfc {
            get {
                return ResourceManager.GetString("f6d8a895-88bb-4bb1-8b06-f8fe8737cbfc", resourceCulture);
            }
        }
        
        internal static string f6d9e3d9_0437_46e0_a322_2af2298923e0 {
            get {
                return ResourceManager.GetString("f6d9e3d9-0437-46e0-a322-2af2298923e0", resourceCulture);
            }
        }

        internal static string f6e17e77_e6aa_4e23_ba1c_679c4190756d {
            get {
                return ResourceManager.GetString("f6e17e77-e6aa-4e23-ba1c-679c4190756d", resourceCulture);
            }
        }
        
        internal static string f6e65da6_b819_46af_94d7_266ded8641e2 {
            get {
                return ResourceManager.GetString("f6e65da6-b819-46af-94d7-266ded8641e2", resourceCulture);
            }
        }
        
        internal static string f6ed8f18_9f50_4ab4_b9ad_9d63f80d9962 {
            get {
                return ResourceManager.GetString("f6ed8f18-9f50-4ab4-b9ad-9d63f80d9962", resourceCulture);
            }
        }
        
        internal static string f6ef9bbc_0097_4f70_aea5_e1a9148447bc {
            get {
                return ResourceManager.GetString("f6ef9bbc-0097-4f70-aea5-e1a9148447bc", resourceCulture);
            }
        }
        
        internal static string f6f3766b_7c70_416f_962f_cdd66a87c656 {
            get {
                return ResourceManager.GetString("f6f3766b-7c70-416f-962f-cdd66a87c656", resourceCulture);
            }
        }
        
        internal static string f6f50b7c_5c6e_4a76_b2ce_f73cf77f19e4 {
            get {
                return ResourceManager.GetString("f6f50b7c-5c6e-4a76-b2ce-f73cf77f19e4", resourceCulture);
            }
        }
        
        internal static string f6f56ab3_f1cc_4f82_8d64_ba9b88af1d7a {
            get {
                return ResourceManager.GetString("f6f56ab3-f1cc-4f82-8d64-ba9b88af1d7a", resourceCulture);
            }
        }
        
        internal static string f6f58d96_8017_4a0d_b237_fcf8c09c5b03 {
            get {
                return ResourceManager.GetString("f6f58d96-8017-4a0d-b237-fcf8c09c5b03", resourceCulture);
            }
        }
        
        internal static string f6f63772_4491_45a9_a34a_13e8bc4c2543 {
            get {
                return ResourceManager.GetString("f6f63772-4491-45a9-a34a-13e8bc4c2543", resourceCulture);
            }
        }
        
        internal static string f70d3f17_8105_455a_80ca_24c9047312c3 {
            get {
                return ResourceManager.GetString("f70d3f17-8105-455a-80ca-24c9047312c3", resourceCulture);
            }
        }
        
        internal static string f71332ae_0f65_4065_a586_ad42a972498c {
            get {
                return ResourceManager.GetString("f71332ae-0f65-4065-a586-ad42a972498c", resourceCulture);
            }
        }
        
        internal static string f72894af_c5ce_4bd3_8a6b_041fe03008ba {
            get {
                return ResourceManager.GetString("f72894af-c5ce-4bd3-8a6b-041fe03008ba", resourceCulture);
            }
        }
        
        internal static string f72c43f5_7981_4d2e_aff5_eadc1eb99a9f {
            get {
                return ResourceManager.GetString("f72c43f5-7981-4d2e-aff5-eadc1eb99a9f", resourceCulture);
            }
        }
        
        internal static string f72eb1d6_1d4a_4c51_87b3_2223a59eb520 {
            get {
                return ResourceManager.GetString("f72eb1d6-1d4a-4c51-87b3-2223a59eb520", resourceCulture);
            }
        }
        
        internal static string f7308f92_73a5_4eb9_8b15_36fc19cee481 {
            get {
                return ResourceManager.GetString("f7308f92-73a5-4eb9-8b15-36fc19cee481", resourceCulture);
            }
        }
        
        internal static string f735fc1e_8238_4d73_afd4_a506e5a3e7f9 {
            get {
                return ResourceManager.GetString("f735fc1e-8238-4d73-afd4-a506e5a3e7f9", resourceCulture);
            }
        }
        
        internal static string f74172a5_7899_4bac_a719_3925bb81b345 {
            get {
                return ResourceManager.GetString("f74172a5-7899-4bac-a719-3925bb81b345", resourceCulture);
            }
        }
        
        internal static string f74be376_ea6f_4831_b225_326c71014c22 {
            get {
                return ResourceManager.GetString("f74be376-ea6f-4831-b225-326c71014c22", resourceCulture);
            }
        }
        
        internal static string f7526163_55ac_4ac7_ad0e_ec5e70ad69d6 {
            get {
                return ResourceManager.GetString("f7526163-55ac-4ac7-ad0e-ec5e70ad69d6", resourceCulture);
            }
        }
        
        internal static string f754b22a_7def_4477_a2a0_51afb231960a {
            get {
                return ResourceManager.GetString("f754b22a-7def-4477-a2a0-51afb231960a", resourceCulture);
            }
        }
        
        internal static string f756bcba_b165_4d86_8c2a_c5ffeb627dbc {
            get {
                return ResourceManager.GetString("f756bcba-b165-4d86-8c2a-c5ffeb627dbc", resourceCulture);
            }
        }
        
        internal static string f76589f6_e463_4e98_a41b_2b0224084b0b {
            get {
                return ResourceManager.GetString("f76589f6-e463-4e98-a41b-2b0224084b0b", resourceCulture);
            }
        }
        
        internal static string f76af6e5_4ce5_494d_b98d_d56204102697 {
            get {
                return ResourceManager.GetString("f76af6e5-4ce5-494d-b98d-d56204102697", resourceCulture);
            }
        }
        
        internal static string f76d42b8_1d66_466e_8352_c36f9006a166 {
            get {
                return ResourceManager.GetString("f76d42b8-1d66-466e-8352-c36f9006a166", resourceCulture);
            }
        }
        
        internal static string f77377de_ba2c_4ca6_83c5_0895e979cda6 {
            get {
                return ResourceManager.GetString("f77377de-ba2c-4ca6-83c5-0895e979cda6", resourceCulture);
            }
        }
        
        internal static string f7795df1_3895_4f2f_a006_46d4b71bef2f {
            get {
                return ResourceManager.GetString("f7795df1-3895-4f2f-a006-46d4b71bef2f", resourceCulture);
            }
        }
        
        internal static string f7897c0d_c720_4c34_b00b_f48563758f54 {
            get {
                return ResourceManager.GetString("f7897c0d-c720-4c34-b00b-f48563758f54", resourceCulture);
            }
        }
        
        internal static string f7a001c5_76cd_43d5_8f3f_004af3a0cd32 {
            get {
                return ResourceManager.GetString("f7a001c5-76cd-43d5-8f3f-004af3a0cd32", resourceCulture);
            }
        }
        
        internal static string f7a64229_f2f8_4064_b7ca_8b14be42802d {
            get {
                return ResourceManager.GetString("f7a64229-f2f8-4064-b7ca-8b14be42802d", resourceCulture);
            }
        }
        
        internal static string f7be34e1_855e_4b7a_86ea_e5443692591d {
            get {
                return ResourceManager.GetString("f7be34e1-855e-4b7a-86ea-e5443692591d", resourceCulture);
            }
        }
        
        internal static string f7bec026_6bb6_40ba_b30e_942a850c1c3d {
            get {
                return ResourceManager.GetString("f7bec026-6bb6-40ba-b30e-942a850c1c3d", resourceCulture);
            }
        }
        
        internal static string f7c117b0_3898_4bac_ba9f_dddedd917780 {
            get {
                return ResourceManager.GetString("f7c117b0-3898-4bac-ba9f-dddedd917780", resourceCulture);
            }
        }
        
        internal static string f7c9789a_e921_461c_ae79_b1a18bab1589 {
            get {
                return ResourceManager.GetString("f7c9789a-e921-461c-ae79-b1a18bab1589", resourceCulture);
            }
        }
        
        internal static string f7d59ce7_dec8_4692_ba8a_370b3087a00b {
            get {
                return ResourceManager.GetString("f7d59ce7-dec8-4692-ba8a-370b3087a00b", resourceCulture);
            }
        }
        
        internal static string f7da0ec6_11e4_4f1f_a4c6_8dd0d737ab10 {
            get {
                return ResourceManager.GetString("f7da0ec6-11e4-4f1f-a4c6-8dd0d737ab10", resourceCulture);
            }
        }
        
        internal static string f7e23bfd_0441_481a_8f71_6b5f856fd918 {
            get {
                return ResourceManager.GetString("f7e23bfd-0441-481a-8f71-6b5f856fd918", resourceCulture);
            }
        }
        
        internal static string f7ea664d_c530_44e3_b347_944273c3f373 {
            get {
                return ResourceManager.GetString("f7ea664d-c530-44e3-b347-944273c3f373", resourceCulture);
            }
        }
        
        internal static string f7ea9cdc_268f_4577_b0fb_15c84a82231a {
            get {
                return ResourceManager.GetString("f7ea9cdc-268f-4577-b0fb-15c84a82231a", resourceCulture);
            }
        }
        
        internal static string f7f00c6e_ee52_4cde_9b5c_d37e6fb96f78 {
            get {
                return ResourceManager.GetString("f7f00c6e-ee52-4cde-9b5c-d37e6fb96f78", resourceCulture);
            }
        }
        
        internal static string f7f474a8_8934_421f_ad16_549288c80e1d {
            get {
                return ResourceManager.GetString("f7f474a8-8934-421f-ad16-549288c80e1d", resourceCulture);
            }
        }
        
        internal static string f7fbbb85_88ac_4a8d_98d1_cf5cec6a861c {
            get {
                return ResourceManager.GetString("f7fbbb85-88ac-4a8d-98d1-cf5cec6a861c", resourceCulture);
            }
        }
        
        internal static string f7ff87e5_9885_41f4_89d2_63b7bb339934 {
            get {
                return ResourceManager.GetString("f7ff87e5-9885-41f4-89d2-63b7bb339934", resourceCulture);
            }
        }
        
        internal static string f803bc96_7433_48e0_952f_6488102e6d36 {
            get {
                return ResourceManager.GetString("f803bc96-7433-48e0-952f-6488102e6d36", resourceCulture);
            }
        }
        
        internal static string f81c23ea_4164_48ef_9462_741a11be68d3 {
            get {
                return ResourceManager.GetString("f81c23ea-4164-48ef-9462-741a11be68d3", resourceCulture);
            }
        }
        
        internal static string f81c96b8_1a18_40fe_a569_0c79fc37f4ff {
            get {
                return ResourceManager.GetString("f81c96b8-1a18-40fe-a569-0c79fc37f4ff", resourceCulture);
            }
        }
        
        internal static string f81edd29_5f8d_4369_ae72_5b9bfc06262a {
            get {
                return ResourceManager.GetString("f81edd29-5f8d-4369-ae72-5b9bfc06262a", resourceCulture);
            }
        }
        
        internal static string f829d71f_2282_4ede_9e62_1aa3b929d504 {
            get {
                return ResourceManager.GetString("f829d71f-2282-4ede-9e62-1aa3b929d504", resourceCulture);
            }
        }
        
        internal static string f830ce4c_f49d_4ec8_bea7_fb7dce9fbc3a {
            get {
                return ResourceManager.GetString("f830ce4c-f49d-4ec8-bea7-fb7dce9fbc3a", resourceCulture);
            }
        }
        
        internal static string f8429c66_c11f_4dab_a20b_6674a09ba2e2 {
            get {
                return ResourceManager.GetString("f8429c66-c11f-4dab-a20b-6674a09ba2e2", resourceCulture);
            }
        }
        
        internal static string f85a90ee_cce6_4ce8_a14a_a15d8a157b44 {
            get {
                return ResourceManager.GetString("f85a90ee-cce6-4ce8-a14a-a15d8a157b44", resourceCulture);
            }
        }
        
        internal static string f85e222b_adec_4845_adab_c85887d5d7b7 {
            get {
                return ResourceManager.GetString("f85e222b-adec-4845-adab-c85887d5d7b7", resourceCulture);
            }
        }
        
        internal static string f85e2d06_025a_4a3e_b2da_c9901bb60eef {
            get {
                return ResourceManager.GetString("f85e2d06-025a-4a3e-b2da-c9901bb60eef", resourceCulture);
            }
        }
        
        internal static string f86517fa_3a50_40dd_91bf_67eba8d6f6d6 {
            get {
                return ResourceManager.GetString("f86517fa-3a50-40dd-91bf-67eba8d6f6d6", resourceCulture);
            }
        }
        
        internal static string f86e410a_7abb_47df_9bd1_0479cea862c9 {
            get {
                return ResourceManager.GetString("f86e410a-7abb-47df-9bd1-0479cea862c9", resourceCulture);
            }
        }
        
        internal static string f8727784_8bac_4ebb_a8d5_560129385800 {
            get {
                return ResourceManager.GetString("f8727784-8bac-4ebb-a8d5-560129385800", resourceCulture);
            }
        }
        
        internal static string f8767811_c114_4e8e_8d7c_9e2ce8f32996 {
            get {
                return ResourceManager.GetString("f8767811-c114-4e8e-8d7c-9e2ce8f32996", resourceCulture);
            }
        }
        
        internal static string f879bf1d_eb0b_40d8_bc0c_e2dc47b94502 {
            get {
                return ResourceManager.GetString("f879bf1d-eb0b-40d8-bc0c-e2dc47b94502", resourceCulture);
            }
        }
        
        internal static string f880bf9b_1cbd_46ce_8151_f3ace6080e73 {
            get {
                return ResourceManager.GetString("f880bf9b-1cbd-46ce-8151-f3ace6080e73", resourceCulture);
            }
        }
        
        internal static string f882b3f1_d2ea_488c_a526_30f2dd3ea5da {
            get {
                return ResourceManager.GetString("f882b3f1-d2ea-488c-a526-30f2dd3ea5da", resourceCulture);
            }
        }
        
        internal static string f886d12c_8fd7_4ca5_9fa9_fe3559297c6a {
            get {
                return ResourceManager.GetString("f886d12c-8fd7-4ca5-9fa9-fe3559297c6a", resourceCulture);
            }
        }
        
        internal static string f8967a16_bed6_4da6_ac76_a3ebf1b53095 {
            get {
                return ResourceManager.GetString("f8967a16-bed6-4da6-ac76-a3ebf1b53095", resourceCulture);
            }
        }
        
        internal static string f89e319d_7e9e_4414_a7a2_61157c504798 {
            get {
                return ResourceManager.GetString("f89e319d-7e9e-4414-a7a2-61157c504798", resourceCulture);
            }
        }
        
        internal static string f8a51ebd_0dc4_4144_bf0b_b12f6f246cd0 {
            get {
                return ResourceManager.GetString("f8a51ebd-0dc4-4144-bf0b-b12f6f246cd0", resourceCulture);
            }
        }
        
        internal static string f8be3a59_2aa9_40c0_a609_d180fd0f4281 {
            get {
                return ResourceManager.GetString("f8be3a59-2aa9-40c0-a609-d180fd0f4281", resourceCulture);
            }
        }
        
        internal static string f8c3cecf_9f41_47c2_a8c3_1867aba6a656 {
            get {
                return ResourceManager.GetString("f8c3cecf-9f41-47c2-a8c3-1867aba6a656", resourceCulture);
            }
        }
        
        internal static string f8c861fd_3d10_4392_9acc_16c0320164e9 {
            get {
                return ResourceManager.GetString("f8c861fd-3d10-4392-9acc-16c0320164e9", resourceCulture);
            }
        }
        
        internal static string f8c93552_b789_4377_8e1e_168a32ae5b34 {
            get {
                return ResourceManager.GetString("f8c93552-b789-4377-8e1e-168a32ae5b34", resourceCulture);
            }
        }
        
        internal static string f8cf8960_5dd6_4593_bd6c_e2f627eeb091 {
            get {
                return ResourceManager.GetString("f8cf8960-5dd6-4593-bd6c-e2f627eeb091", resourceCulture);
            }
        }
        
        internal static string f8d2d2bc_39e8_43f0_966f_41e736de94e5 {
            get {
                return ResourceManager.GetString("f8d2d2bc-39e8-43f0-966f-41e736de94e5", resourceCulture);
            }
        }
        
        internal static string f8e8f95d_a33c_445a_b8b1_26b6144ecb98 {
            get {
                return ResourceManager.GetString("f8e8f95d-a33c-445a-b8b1-26b6144ecb98", resourceCulture);
            }
        }
        
        internal static string f8eac14f_a0ad_4063_a29d_d864d8f796d5 {
            get {
                return ResourceManager.GetString("f8eac14f-a0ad-4063-a29d-d864d8f796d5", resourceCulture);
            }
        }
        
        internal static string f8f1ac90_186e_4efe_8664_a4c64dc41e6f {
            get {
                return ResourceManager.GetString("f8f1ac90-186e-4efe-8664-a4c64dc41e6f", resourceCulture);
            }
        }
        
        internal static string f8f22f7e_30e5_44cc_a8f7_dadca9f223a1 {
            get {
                return ResourceManager.GetString("f8f22f7e-30e5-44cc-a8f7-dadca9f223a1", resourceCulture);
            }
        }
        
        internal static string f8f7e04a_8ea0_454b_ae16_4d6274bc1df9 {
            get {
                return ResourceManager.GetString("f8f7e04a-8ea0-454b-ae16-4d6274bc1df9", resourceCulture);
            }
        }
        
        internal static string f8fcf740_29ad_47c8_ab05_5ba73fb432e1 {
            get {
                return ResourceManager.GetString("f8fcf740-29ad-47c8-ab05-5ba73fb432e1", resourceCulture);
            }
        }
        
        internal static string f9056ef8_01ca_4e67_bb5b_b3c1c79c561c {
            get {
                return ResourceManager.GetString("f9056ef8-01ca-4e67-bb5b-b3c1c79c561c", resourceCulture);
            }
        }
        
        internal static string f9063b2e_63cd_41b2_a6d8_61c17ee142f7 {
            get {
                return ResourceManager.GetString("f9063b2e-63cd-41b2-a6d8-61c17ee142f7", resourceCulture);
            }
        }
        
        internal static string f908eb3e_1a3f_4d7f_bc1f_eada42babdfe {
            get {
                return ResourceManager.GetString("f908eb3e-1a3f-4d7f-bc1f-eada42babdfe", resourceCulture);
            }
        }
        
        internal static string f90c85a2_4da6_47b0_924b_d16ff807d090 {
            get {
                return ResourceManager.GetString("f90c85a2-4da6-47b0-924b-d16ff807d090", resourceCulture);
            }
        }
        
        internal static string f90d4e01_31ad_418b_a3b7_85fea748489a {
            get {
                return ResourceManager.GetString("f90d4e01-31ad-418b-a3b7-85fea748489a", resourceCulture);
            }
        }
        
        internal static string f9148195_4249_4fb5_b4eb_d9d69a92d064 {
            get {
                return ResourceManager.GetString("f9148195-4249-4fb5-b4eb-d9d69a92d064", resourceCulture);
            }
        }
        
        internal static string f91839f1_eb73_4296_a228_2a34bc25c684 {
            get {
                return ResourceManager.GetString("f91839f1-eb73-4296-a228-2a34bc25c684", resourceCulture);
            }
        }
        
        internal static string f918e4d2_6e19_4ae3_8c6d_8e25eea54558 {
            get {
                return ResourceManager.GetString("f918e4d2-6e19-4ae3-8c6d-8e25eea54558", resourceCulture);
            }
        }
        
        internal static string f91cf304_0f0a_469b_8f6e_9c96d07abfa0 {
            get {
                return ResourceManager.GetString("f91cf304-0f0a-469b-8f6e-9c96d07abfa0", resourceCulture);
            }
        }
        
        internal static string f9208433_0979_41ad_acc3_7ae82036a755 {
            get {
                return ResourceManager.GetString("f9208433-0979-41ad-acc3-7ae82036a755", resourceCulture);
            }
        }
        
        internal static string f922c7ee_d3f6_4f89_8a9d_069b3803fa26 {
            get {
                return ResourceManager.GetString("f922c7ee-d3f6-4f89-8a9d-069b3803fa26", resourceCulture);
            }
        }
        
        internal static string f924b197_39f4_451c_aab1_c4dba1b7bcf8 {
            get {
                return ResourceManager.GetString("f924b197-39f4-451c-aab1-c4dba1b7bcf8", resourceCulture);
            }
        }
        
        internal static string f937d09d_6df4_40eb_997e_ce7f30ee96d1 {
            get {
                return ResourceManager.GetString("f937d09d-6df4-40eb-997e-ce7f30ee96d1", resourceCulture);
            }
        }
        
        internal static string f942369b_c3ce_4919_8ea9_1be1eeeafc98 {
            get {
                return ResourceManager.GetString("f942369b-c3ce-4919-8ea9-1be1eeeafc98", resourceCulture);
            }
        }
        
        internal static string f945cddd_5fe9_4985_9c60_656c07266ac6 {
            get {
                return ResourceManager.GetString("f945cddd-5fe9-4985-9c60-656c07266ac6", resourceCulture);
            }
        }
        
        internal static string f952c669_1d72_44f6_9995_f51b392ea02e {
            get {
                return ResourceManager.GetString("f952c669-1d72-44f6-9995-f51b392ea02e", resourceCulture);
            }
        }
        
        internal static string f95847a4_f026_4885_a95b_46903844dc6c {
            get {
                return ResourceManager.GetString("f95847a4-f026-4885-a95b-46903844dc6c", resourceCulture);
            }
        }
        
        internal static string f958a983_8a24_4715_b828_13ba92051706 {
            get {
                return ResourceManager.GetString("f958a983-8a24-4715-b828-13ba92051706", resourceCulture);
            }
        }
        
        internal static string f95ae0e9_b483_4800_ae41_f1d37b56b88b {
            get {
                return ResourceManager.GetString("f95ae0e9-b483-4800-ae41-f1d37b56b88b", resourceCulture);
            }
        }
        
        internal static string f95eee20_af15_4ca3_a9e2_b266b9878d84 {
            get {
                return ResourceManager.GetString("f95eee20-af15-4ca3-a9e2-b266b9878d84", resourceCulture);
            }
        }
        
        internal static string f9640e43_e421_4481_8025_834aa3a8026b {
            get {
                return ResourceManager.GetString("f9640e43-e421-4481-8025-834aa3a8026b", resourceCulture);
            }
        }
        
        internal static string f9754ad7_2cb2_45fd_9898_5d0600ad4146 {
            get {
                return ResourceManager.GetString("f9754ad7-2cb2-45fd-9898-5d0600ad4146", resourceCulture);
            }
        }
        
        internal static string f9775e5a_8055_4d49_b2c4_786bb8c22d9b {
            get {
                return ResourceManager.GetString("f9775e5a-8055-4d49-b2c4-786bb8c22d9b", resourceCulture);
            }
        }
        
        internal static string f97a2b0b_64b7_4080_8c1d_93b1bf78cbd0 {
            get {
                return ResourceManager.GetString("f97a2b0b-64b7-4080-8c1d-93b1bf78cbd0", resourceCulture);
            }
        }
        
        internal static string f98af9af_f32d_4173_bfc5_2e1ad0d75064 {
            get {
                return ResourceManager.GetString("f98af9af-f32d-4173-bfc5-2e1ad0d75064", resourceCulture);
            }
        }
        
        internal static string f98c5e07_52dc_4e99_86c0_8986500a3cfa {
            get {
                return ResourceManager.GetString("f98c5e07-52dc-4e99-86c0-8986500a3cfa", resourceCulture);
            }
        }
        
        internal static string f9963693_f9b6_4bf8_9ebe_734a27dfa917 {
            get {
                return ResourceManager.GetString("f9963693-f9b6-4bf8-9ebe-734a27dfa917", resourceCulture);
            }
        }
        
        internal static string f9996d6e_8923_4fad_83c4_bc0fb5e217f3 {
            get {
                return ResourceManager.GetString("f9996d6e-8923-4fad-83c4-bc0fb5e217f3", resourceCulture);
            }
        }
        
        internal static string f99b57af_c312_4cc6_b419_850b2620caa0 {
            get {
                return ResourceManager.GetString("f99b57af-c312-4cc6-b419-850b2620caa0", resourceCulture);
            }
        }
        
        internal static string f99bea7e_bc3e_4355_b787_de8052b1082f {
            get {
                return ResourceManager.GetString("f99bea7e-bc3e-4355-b787-de8052b1082f", resourceCulture);
            }
        }
        
        internal static string f9a01321_a5e6_4c6a_a21b_1d432f0b59b3 {
            get {
                return ResourceManager.GetString("f9a01321-a5e6-4c6a-a21b-1d432f0b59b3", resourceCulture);
            }
        }
        
        internal static string f9a9169c_ee4d_4d8c_b36b_dc702c784c36 {
            get {
                return ResourceManager.GetString("f9a9169c-ee4d-4d8c-b36b-dc702c784c36", resourceCulture);
            }
        }
        
        internal static string f9a96d2e_9634_4a77_a10c_9a5dc912171c {
            get {
                return ResourceManager.GetString("f9a96d2e-9634-4a77-a10c-9a5dc912171c", resourceCulture);
            }
        }
        
        internal static string f9afb72a_98bd_4ba6_a848_4f39a4a94708 {
            get {
                return ResourceManager.GetString("f9afb72a-98bd-4ba6-a848-4f39a4a94708", resourceCulture);
            }
        }
        
        internal static string f9b3a482_c197_4515_bdbf_d458837ff5c6 {
            get {
                return ResourceManager.GetString("f9b3a482-c197-4515-bdbf-d458837ff5c6", resourceCulture);
            }
        }
        
        internal static string f9c0be57_490d_4780_939b_4fc6ab69c7f9 {
            get {
                return ResourceManager.GetString("f9c0be57-490d-4780-939b-4fc6ab69c7f9", resourceCulture);
            }
        }
        
        internal static string f9c0ce7f_dfdb_4b3d_a282_e4558a3eab83 {
            get {
                return ResourceManager.GetString("f9c0ce7f-dfdb-4b3d-a282-e4558a3eab83", resourceCulture);
            }
        }
        
        internal static string f9c2b46f_12e1_4305_847c_122936e1e980 {
            get {
                return ResourceManager.GetString("f9c2b46f-12e1-4305-847c-122936e1e980", resourceCulture);
            }
        }
        
        internal static string f9c31429_ab65_4ee5_a14c_c99273b07c1f {
            get {
                return ResourceManager.GetString("f9c31429-ab65-4ee5-a14c-c99273b07c1f", resourceCulture);
            }
        }
        
        internal static string f9d0a7b9_8f83_4ca2_9ad0_4a11a2c88bbf {
            get {
                return ResourceManager.GetString("f9d0a7b9-8f83-4ca2-9ad0-4a11a2c88bbf", resourceCulture);
            }
        }
        
        internal static string f9d1771d_5c11_40c8_a777_4b86f000cd88 {
            get {
                return ResourceManager.GetString("f9d1771d-5c11-40c8-a777-4b86f000cd88", resourceCulture);
            }
        }
        
        internal static string f9d21dff_a38a_4205_a0b9_eb808443d78e {
            get {
                return ResourceManager.GetString("f9d21dff-a38a-4205-a0b9-eb808443d78e", resourceCulture);
            }
        }
        
        internal static string f9dccee0_b07b_4f3f_add9_8abdade69d6d {
            get {
                return ResourceManager.GetString("f9dccee0-b07b-4f3f-add9-8abdade69d6d", resourceCulture);
            }
        }
        
        internal static string f9e0bbd2_f25e_4eba_a0f1_e5c1c46184e0 {
            get {
                return ResourceManager.GetString("f9e0bbd2-f25e-4eba-a0f1-e5c1c46184e0", resourceCulture);
            }
        }
        
        internal static string f9e8c0bb_9237_48c3_abd0_de7d1b77d87f {
            get {
                return ResourceManager.GetString("f9e8c0bb-9237-48c3-abd0-de7d1b77d87f", resourceCulture);
            }
        }
        
        internal static string f9ef609f_28f6_42a4_8476_5aa59c9454fa {
            get {
                return ResourceManager.GetString("f9ef609f-28f6-42a4-8476-5aa59c9454fa", resourceCulture);
            }
        }
        
        internal static string f9fc217c_a43f_4ea6_9f14_988421fc6284 {
            get {
                return ResourceManager.GetString("f9fc217c-a43f-4ea6-9f14-988421fc6284", resourceCulture);
            }
        }
        
        internal static string fa0bf51a_2be8_4328_91e9_a6be25262a4f {
            get {
                return ResourceManager.GetString("fa0bf51a-2be8-4328-91e9-a6be25262a4f", resourceCulture);
            }
        }
        
        internal static string fa0d95d7_2985_4807_b1e4_419ad77705d9 {
            get {
                return ResourceManager.GetString("fa0d95d7-2985-4807-b1e4-419ad77705d9", resourceCulture);
            }
        }
        
        internal static string fa1a65ac_f3a8_4591_aedc_3c4814d57375 {
            get {
                return ResourceManager.GetString("fa1a65ac-f3a8-4591-aedc-3c4814d57375", resourceCulture);
            }
        }
        
        internal static string fa1b6e39_6f55_4248_a26c_cc4274523e0b {
            get {
                return ResourceManager.GetString("fa1b6e39-6f55-4248-a26c-cc4274523e0b", resourceCulture);
            }
        }
        
        internal static string fa1fe8ee_6e40_40f8_a446_2b791fd6614a {
            get {
                return ResourceManager.GetString("fa1fe8ee-6e40-40f8-a446-2b791fd6614a", resourceCulture);
            }
        }
        
        internal static string fa2693ab_55a5_4973_a5cb_ac9819fcb678 {
            get {
                return ResourceManager.GetString("fa2693ab-55a5-4973-a5cb-ac9819fcb678", resourceCulture);
            }
        }
        
        internal static string fa29156a_3632_4f00_9ec9_a8ae9521b1d6 {
            get {
                return ResourceManager.GetString("fa29156a-3632-4f00-9ec9-a8ae9521b1d6", resourceCulture);
            }
        }
        
        internal static string fa2a747f_4b04_4fc9_9ac6_93eef064deac {
            get {
                return ResourceManager.GetString("fa2a747f-4b04-4fc9-9ac6-93eef064deac", resourceCulture);
            }
        }
        
        internal static string fa363407_1a3e_4a30_968c_7d126ebc7c20 {
            get {
                return ResourceManager.GetString("fa363407-1a3e-4a30-968c-7d126ebc7c20", resourceCulture);
            }
        }
        
        internal static string fa47c144_e543_4214_92e6_be9cbb61f8d5 {
            get {
                return ResourceManager.GetString("fa47c144-e543-4214-92e6-be9cbb61f8d5", resourceCulture);
            }
        }
        
        internal static string fa47ff67_2ef8_408b_952f_0b96ccc97397 {
            get {
                return ResourceManager.GetString("fa47ff67-2ef8-408b-952f-0b96ccc97397", resourceCulture);
            }
        }
        
        internal static string fa482374_0cff_4861_8365_5a148d9b7456 {
            get {
                return ResourceManager.GetString("fa482374-0cff-4861-8365-5a148d9b7456", resourceCulture);
            }
        }
        
        internal static string fa4c6dd8_3533_4478_bcc7_1ce28dc4cf12 {
            get {
                return ResourceManager.GetString("fa4c6dd8-3533-4478-bcc7-1ce28dc4cf12", resourceCulture);
            }
        }
        
        internal static string fa4f5405_ca48_44fd_a435_e3ad0729e873 {
            get {
                return ResourceManager.GetString("fa4f5405-ca48-44fd-a435-e3ad0729e873", resourceCulture);
            }
        }
        
        internal static string fa511f35_fc1c_44de_b5c1_f63f8121abae {
            get {
                return ResourceManager.GetString("fa511f35-fc1c-44de-b5c1-f63f8121abae", resourceCulture);
            }
        }
        
        internal static string fa571c1a_47bd_4205_b442_ef194090088f {
            get {
                return ResourceManager.GetString("fa571c1a-47bd-4205-b442-ef194090088f", resourceCulture);
            }
        }
    }
}
