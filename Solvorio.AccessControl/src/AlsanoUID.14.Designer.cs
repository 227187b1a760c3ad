namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _32ceb566_ac23_4857_b82f_790e0d971259 {
            get {
                return ResourceManager.GetString("32ceb566-ac23-4857-b82f-790e0d971259", resourceCulture);
            }
        }
        
        internal static string _32d7fb76_5e0e_4a1e_8987_0fccbb3f1d6d {
            get {
                return ResourceManager.GetString("32d7fb76-5e0e-4a1e-8987-0fccbb3f1d6d", resourceCulture);
            }
        }
        
        internal static string _32de1120_f2c2_43ca_9cc5_21a869ad813a {
            get {
                return ResourceManager.GetString("32de1120-f2c2-43ca-9cc5-21a869ad813a", resourceCulture);
            }
        }
        
        internal static string _32dfc0b0_08a6_453c_917d_ed769b9f65b1 {
            get {
                return ResourceManager.GetString("32dfc0b0-08a6-453c-917d-ed769b9f65b1", resourceCulture);
            }
        }
        
        internal static string _32ea9eec_b7ab_4a93_bc17_303c9c914edb {
            get {
                return ResourceManager.GetString("32ea9eec-b7ab-4a93-bc17-303c9c914edb", resourceCulture);
            }
        }
        
        internal static string _32eb626f_fd07_46b2_99a5_558aa5ebafdb {
            get {
                return ResourceManager.GetString("32eb626f-fd07-46b2-99a5-558aa5ebafdb", resourceCulture);
            }
        }
        
        internal static string _32ec9075_05f9_47aa_a7c8_41ac5ec4385b {
            get {
                return ResourceManager.GetString("32ec9075-05f9-47aa-a7c8-41ac5ec4385b", resourceCulture);
            }
        }
        
        internal static string _32fceb89_b31d_4772_b0e8_b524804a4a60 {
            get {
                return ResourceManager.GetString("32fceb89-b31d-4772-b0e8-b524804a4a60", resourceCulture);
            }
        }
        
        internal static string _3304677c_564c_41a2_b601_e214d4914a11 {
            get {
                return ResourceManager.GetString("3304677c-564c-41a2-b601-e214d4914a11", resourceCulture);
            }
        }
        
        internal static string _33071dea_2aea_41ea_a122_962286f3c5e9 {
            get {
                return ResourceManager.GetString("33071dea-2aea-41ea-a122-962286f3c5e9", resourceCulture);
            }
        }
        
        internal static string _3319629d_ba8d_4664_8695_fb08bdf23879 {
            get {
                return ResourceManager.GetString("3319629d-ba8d-4664-8695-fb08bdf23879", resourceCulture);
            }
        }
        
        internal static string _331a993f_72e8_4c8a_a908_6333c0569c75 {
            get {
                return ResourceManager.GetString("331a993f-72e8-4c8a-a908-6333c0569c75", resourceCulture);
            }
        }
        
        internal static string _33293675_83a3_43d1_9ee0_8ec60fb88108 {
            get {
                return ResourceManager.GetString("33293675-83a3-43d1-9ee0-8ec60fb88108", resourceCulture);
            }
        }
        
        internal static string _3329e099_61ac_4a66_abd8_2b950632b175 {
            get {
                return ResourceManager.GetString("3329e099-61ac-4a66-abd8-2b950632b175", resourceCulture);
            }
        }
        
        internal static string _33318f3f_59b4_4126_9931_8c5493a7368a {
            get {
                return ResourceManager.GetString("33318f3f-59b4-4126-9931-8c5493a7368a", resourceCulture);
            }
        }
        
        internal static string _3332077a_67ab_4afc_ab8d_c44d6718717e {
            get {
                return ResourceManager.GetString("3332077a-67ab-4afc-ab8d-c44d6718717e", resourceCulture);
            }
        }
        
        internal static string _333d566a_f043_4445_974e_4b2b80a7a752 {
            get {
                return ResourceManager.GetString("333d566a-f043-4445-974e-4b2b80a7a752", resourceCulture);
            }
        }
        
        internal static string _333e815f_c15e_4a95_a1c4_40c56ade0514 {
            get {
                return ResourceManager.GetString("333e815f-c15e-4a95-a1c4-40c56ade0514", resourceCulture);
            }
        }
        
        internal static string _334c87aa_4151_4fec_9192_844da20ebc6c {
            get {
                return ResourceManager.GetString("334c87aa-4151-4fec-9192-844da20ebc6c", resourceCulture);
            }
        }
        
        internal static string _3356301a_5278_43b2_9ecf_ccd56e115d25 {
            get {
                return ResourceManager.GetString("3356301a-5278-43b2-9ecf-ccd56e115d25", resourceCulture);
            }
        }
        
        internal static string _33564899_8a3b_45f1_9394_87841aa5f5b7 {
            get {
                return ResourceManager.GetString("33564899-8a3b-45f1-9394-87841aa5f5b7", resourceCulture);
            }
        }
        
        internal static string _335d4012_0a7c_479a_8575_cb17c5c16299 {
            get {
                return ResourceManager.GetString("335d4012-0a7c-479a-8575-cb17c5c16299", resourceCulture);
            }
        }
        
        internal static string _3365bc28_b053_439a_b343_c41eacf1255a {
            get {
                return ResourceManager.GetString("3365bc28-b053-439a-b343-c41eacf1255a", resourceCulture);
            }
        }
        
        internal static string _3368c20d_33d0_48b9_9951_6063e6d3c510 {
            get {
                return ResourceManager.GetString("3368c20d-33d0-48b9-9951-6063e6d3c510", resourceCulture);
            }
        }
        
        internal static string _336f1511_06c2_4acb_9212_e198348b35ae {
            get {
                return ResourceManager.GetString("336f1511-06c2-4acb-9212-e198348b35ae", resourceCulture);
            }
        }
        
        internal static string _3372d43a_c1c0_4500_83e4_60dfb421e4c0 {
            get {
                return ResourceManager.GetString("3372d43a-c1c0-4500-83e4-60dfb421e4c0", resourceCulture);
            }
        }
        
        internal static string _3373159a_c2dc_45d7_82b9_106be584f661 {
            get {
                return ResourceManager.GetString("3373159a-c2dc-45d7-82b9-106be584f661", resourceCulture);
            }
        }
        
        internal static string _337400fa_fc7e_46f6_8cb9_718243c8ca8f {
            get {
                return ResourceManager.GetString("337400fa-fc7e-46f6-8cb9-718243c8ca8f", resourceCulture);
            }
        }
        
        internal static string _33754ff7_995c_4664_ab7f_becf176eed32 {
            get {
                return ResourceManager.GetString("33754ff7-995c-4664-ab7f-becf176eed32", resourceCulture);
            }
        }
        
        internal static string _3378eeae_efd5_4e8f_a5a4_2065625ed41f {
            get {
                return ResourceManager.GetString("3378eeae-efd5-4e8f-a5a4-2065625ed41f", resourceCulture);
            }
        }
        
        internal static string _337f86b8_e2e0_4004_b1f8_7da73a3d2bff {
            get {
                return ResourceManager.GetString("337f86b8-e2e0-4004-b1f8-7da73a3d2bff", resourceCulture);
            }
        }
        
        internal static string _338305c4_e157_4792_bfa2_3bde3cb912f3 {
            get {
                return ResourceManager.GetString("338305c4-e157-4792-bfa2-3bde3cb912f3", resourceCulture);
            }
        }
        
        internal static string _3387edef_4dcd_4048_9c1f_0621c21f1d1e {
            get {
                return ResourceManager.GetString("3387edef-4dcd-4048-9c1f-0621c21f1d1e", resourceCulture);
            }
        }
        
        internal static string _3394219c_4a46_4205_88e6_cc7e83c4487c {
            get {
                return ResourceManager.GetString("3394219c-4a46-4205-88e6-cc7e83c4487c", resourceCulture);
            }
        }
        
        internal static string _3399cb60_b5e1_432b_a4d7_16e5ebbf484c {
            get {
                return ResourceManager.GetString("3399cb60-b5e1-432b-a4d7-16e5ebbf484c", resourceCulture);
            }
        }
        
        internal static string _33a15286_dc61_4686_b47f_a8d41ba55196 {
            get {
                return ResourceManager.GetString("33a15286-dc61-4686-b47f-a8d41ba55196", resourceCulture);
            }
        }
        
        internal static string _33a1a385_663f_4f88_8429_23b70a08adac {
            get {
                return ResourceManager.GetString("33a1a385-663f-4f88-8429-23b70a08adac", resourceCulture);
            }
        }
        
        internal static string _33adc53f_a5a1_46c0_9eb0_b5c77fc4c115 {
            get {
                return ResourceManager.GetString("33adc53f-a5a1-46c0-9eb0-b5c77fc4c115", resourceCulture);
            }
        }
        
        internal static string _33b18959_2530_4386_9a46_7a248f918195 {
            get {
                return ResourceManager.GetString("33b18959-2530-4386-9a46-7a248f918195", resourceCulture);
            }
        }
        
        internal static string _33b4115b_a70e_4590_aad3_82dbc9bf201e {
            get {
                return ResourceManager.GetString("33b4115b-a70e-4590-aad3-82dbc9bf201e", resourceCulture);
            }
        }
        
        internal static string _33c01117_c600_4a92_bc7b_e26423fd4d36 {
            get {
                return ResourceManager.GetString("33c01117-c600-4a92-bc7b-e26423fd4d36", resourceCulture);
            }
        }
        
        internal static string _33c567c6_657d_4f62_a445_02a6377f32d0 {
            get {
                return ResourceManager.GetString("33c567c6-657d-4f62-a445-02a6377f32d0", resourceCulture);
            }
        }
        
        internal static string _33c65fe7_60f6_4986_8f3a_87e7ce0f725e {
            get {
                return ResourceManager.GetString("33c65fe7-60f6-4986-8f3a-87e7ce0f725e", resourceCulture);
            }
        }
        
        internal static string _33ce76fc_02c3_4b83_80ea_cbe9e244bd49 {
            get {
                return ResourceManager.GetString("33ce76fc-02c3-4b83-80ea-cbe9e244bd49", resourceCulture);
            }
        }
        
        internal static string _33d0b3c0_3f85_4944_99c9_d50c6a28d554 {
            get {
                return ResourceManager.GetString("33d0b3c0-3f85-4944-99c9-d50c6a28d554", resourceCulture);
            }
        }
        
        internal static string _33d28fe1_d278_498a_8fe7_f300b1356904 {
            get {
                return ResourceManager.GetString("33d28fe1-d278-498a-8fe7-f300b1356904", resourceCulture);
            }
        }
        
        internal static string _33d9431e_7bcc_44ae_a39d_458d83103bef {
            get {
                return ResourceManager.GetString("33d9431e-7bcc-44ae-a39d-458d83103bef", resourceCulture);
            }
        }
        
        internal static string _33d9e43d_8ba7_422b_ab7c_cbdaacb76ff5 {
            get {
                return ResourceManager.GetString("33d9e43d-8ba7-422b-ab7c-cbdaacb76ff5", resourceCulture);
            }
        }
        
        internal static string _33e127ec_25eb_4bf2_bda6_b2d349c0fb3c {
            get {
                return ResourceManager.GetString("33e127ec-25eb-4bf2-bda6-b2d349c0fb3c", resourceCulture);
            }
        }
        
        internal static string _33e4744d_f7fe_4034_bd1d_68d7e5937df9 {
            get {
                return ResourceManager.GetString("33e4744d-f7fe-4034-bd1d-68d7e5937df9", resourceCulture);
            }
        }
        
        internal static string _33e5c6d6_95f0_4400_aea4_307d5877f690 {
            get {
                return ResourceManager.GetString("33e5c6d6-95f0-4400-aea4-307d5877f690", resourceCulture);
            }
        }
        
        internal static string _33e89f94_0d19_4445_845b_4c5c30e177f7 {
            get {
                return ResourceManager.GetString("33e89f94-0d19-4445-845b-4c5c30e177f7", resourceCulture);
            }
        }
        
        internal static string _33eb0126_a75e_4cf5_bdc0_891fa25f9a0d {
            get {
                return ResourceManager.GetString("33eb0126-a75e-4cf5-bdc0-891fa25f9a0d", resourceCulture);
            }
        }
        
        internal static string _33f0f247_9096_4689_97eb_9d7a03b56745 {
            get {
                return ResourceManager.GetString("33f0f247-9096-4689-97eb-9d7a03b56745", resourceCulture);
            }
        }
        
        internal static string _33f6cac3_7092_43e7_9d54_3dffa7ac1882 {
            get {
                return ResourceManager.GetString("33f6cac3-7092-43e7-9d54-3dffa7ac1882", resourceCulture);
            }
        }
        
        internal static string _33ff06eb_b5d1_4cca_ba8a_3dc18739a273 {
            get {
                return ResourceManager.GetString("33ff06eb-b5d1-4cca-ba8a-3dc18739a273", resourceCulture);
            }
        }
        
        internal static string _340e5b79_d3c4_4fe5_8365_7634a613e432 {
            get {
                return ResourceManager.GetString("340e5b79-d3c4-4fe5-8365-7634a613e432", resourceCulture);
            }
        }
        
        internal static string _3410e440_8996_4cbe_bfca_c9f1fd7a0ce5 {
            get {
                return ResourceManager.GetString("3410e440-8996-4cbe-bfca-c9f1fd7a0ce5", resourceCulture);
            }
        }
        
        internal static string _341183c1_9f12_4138_9f58_63cc11f9607e {
            get {
                return ResourceManager.GetString("341183c1-9f12-4138-9f58-63cc11f9607e", resourceCulture);
            }
        }
        
        internal static string _3414b302_3a48_45eb_a040_4aeb7b20cc9b {
            get {
                return ResourceManager.GetString("3414b302-3a48-45eb-a040-4aeb7b20cc9b", resourceCulture);
            }
        }
        
        internal static string _3414dae2_7700_4720_a22a_17d60beca70c {
            get {
                return ResourceManager.GetString("3414dae2-7700-4720-a22a-17d60beca70c", resourceCulture);
            }
        }
        
        internal static string _34174131_dd20_46d1_a3a2_635f2470d005 {
            get {
                return ResourceManager.GetString("34174131-dd20-46d1-a3a2-635f2470d005", resourceCulture);
            }
        }
        
        internal static string _341c3135_b6dd_4a93_81bb_14ba335b00b0 {
            get {
                return ResourceManager.GetString("341c3135-b6dd-4a93-81bb-14ba335b00b0", resourceCulture);
            }
        }
        
        internal static string _3420469a_014e_45d3_a298_d4e6d597160d {
            get {
                return ResourceManager.GetString("3420469a-014e-45d3-a298-d4e6d597160d", resourceCulture);
            }
        }
        
        internal static string _34287410_6094_4003_9adf_8e373ac197dd {
            get {
                return ResourceManager.GetString("34287410-6094-4003-9adf-8e373ac197dd", resourceCulture);
            }
        }
        
        internal static string _342cd956_4835_4678_b2de_75b01fa50d34 {
            get {
                return ResourceManager.GetString("342cd956-4835-4678-b2de-75b01fa50d34", resourceCulture);
            }
        }
        
        internal static string _3444e20e_5a19_43f6_ae16_17b8f8b0fd50 {
            get {
                return ResourceManager.GetString("3444e20e-5a19-43f6-ae16-17b8f8b0fd50", resourceCulture);
            }
        }
        
        internal static string _3447eb18_8990_4770_8c89_1a39f3795dec {
            get {
                return ResourceManager.GetString("3447eb18-8990-4770-8c89-1a39f3795dec", resourceCulture);
            }
        }
        
        internal static string _345d836f_94f1_4140_a693_2a07eb084146 {
            get {
                return ResourceManager.GetString("345d836f-94f1-4140-a693-2a07eb084146", resourceCulture);
            }
        }
        
        internal static string _345e6d3d_4690_45a6_811a_98baa1f58efa {
            get {
                return ResourceManager.GetString("345e6d3d-4690-45a6-811a-98baa1f58efa", resourceCulture);
            }
        }
        
        internal static string _3461c7ea_00f2_4404_a581_f124ecf95cd0 {
            get {
                return ResourceManager.GetString("3461c7ea-00f2-4404-a581-f124ecf95cd0", resourceCulture);
            }
        }
        
        internal static string _34661c2b_57c2_43b5_8551_29735a405276 {
            get {
                return ResourceManager.GetString("34661c2b-57c2-43b5-8551-29735a405276", resourceCulture);
            }
        }
        
        internal static string _3467f933_c859_4afe_bfaf_c7926b13f02d {
            get {
                return ResourceManager.GetString("3467f933-c859-4afe-bfaf-c7926b13f02d", resourceCulture);
            }
        }
        
        internal static string _34691094_6518_421e_aad8_2768be5ae881 {
            get {
                return ResourceManager.GetString("34691094-6518-421e-aad8-2768be5ae881", resourceCulture);
            }
        }
        
        internal static string _34695167_493f_4160_b713_d92143026a0f {
            get {
                return ResourceManager.GetString("34695167-493f-4160-b713-d92143026a0f", resourceCulture);
            }
        }
        
        internal static string _346cdca3_1391_4af1_9013_30e7a0f1e94f {
            get {
                return ResourceManager.GetString("346cdca3-1391-4af1-9013-30e7a0f1e94f", resourceCulture);
            }
        }
        
        internal static string _346dbc34_74fd_4ff2_92fb_01daf3c5d24b {
            get {
                return ResourceManager.GetString("346dbc34-74fd-4ff2-92fb-01daf3c5d24b", resourceCulture);
            }
        }
        
        internal static string _347333ca_c1c3_420b_aa1b_ec72a3c49067 {
            get {
                return ResourceManager.GetString("347333ca-c1c3-420b-aa1b-ec72a3c49067", resourceCulture);
            }
        }
        
        internal static string _34782004_5617_4347_b276_c11a31e58653 {
            get {
                return ResourceManager.GetString("34782004-5617-4347-b276-c11a31e58653", resourceCulture);
            }
        }
        
        internal static string _3481f2a6_64b6_4b58_a607_52cdb04a5e9b {
            get {
                return ResourceManager.GetString("3481f2a6-64b6-4b58-a607-52cdb04a5e9b", resourceCulture);
            }
        }
        
        internal static string _3481f707_7c49_4259_acc4_06ba8af73632 {
            get {
                return ResourceManager.GetString("3481f707-7c49-4259-acc4-06ba8af73632", resourceCulture);
            }
        }
        
        internal static string _349203b5_6a4b_4e0d_b9ad_259c3516b7c1 {
            get {
                return ResourceManager.GetString("349203b5-6a4b-4e0d-b9ad-259c3516b7c1", resourceCulture);
            }
        }
        
        internal static string _34985c88_f0e8_48e9_9a8e_71249f0819c4 {
            get {
                return ResourceManager.GetString("34985c88-f0e8-48e9-9a8e-71249f0819c4", resourceCulture);
            }
        }
        
        internal static string _349d5bf4_3fb0_465c_80c5_4bf5dcab7c18 {
            get {
                return ResourceManager.GetString("349d5bf4-3fb0-465c-80c5-4bf5dcab7c18", resourceCulture);
            }
        }
        
        internal static string _34a30336_efae_49dd_8754_4dd8a0318cf5 {
            get {
                return ResourceManager.GetString("34a30336-efae-49dd-8754-4dd8a0318cf5", resourceCulture);
            }
        }
        
        internal static string _34a88791_abd4_4ee0_8a4f_7eb3da3b6408 {
            get {
                return ResourceManager.GetString("34a88791-abd4-4ee0-8a4f-7eb3da3b6408", resourceCulture);
            }
        }
        
        internal static string _34b367c9_0c3d_4fc6_b7db_672cff5c1760 {
            get {
                return ResourceManager.GetString("34b367c9-0c3d-4fc6-b7db-672cff5c1760", resourceCulture);
            }
        }
        
        internal static string _34b6cc4e_a044_4e7c_82c7_f0e45af940fb {
            get {
                return ResourceManager.GetString("34b6cc4e-a044-4e7c-82c7-f0e45af940fb", resourceCulture);
            }
        }
        
        internal static string _34baaa38_67af_45a2_9390_9b080d6dc449 {
            get {
                return ResourceManager.GetString("34baaa38-67af-45a2-9390-9b080d6dc449", resourceCulture);
            }
        }
        
        internal static string _34bb25e5_9818_4047_897e_5cc2bfeb062a {
            get {
                return ResourceManager.GetString("34bb25e5-9818-4047-897e-5cc2bfeb062a", resourceCulture);
            }
        }
        
        internal static string _34bccdb0_3183_4c00_865d_1ebc3b1a6fc4 {
            get {
                return ResourceManager.GetString("34bccdb0-3183-4c00-865d-1ebc3b1a6fc4", resourceCulture);
            }
        }
        
        internal static string _34bd2eba_2f2c_44fa_bbd6_a8e395b01db3 {
            get {
                return ResourceManager.GetString("34bd2eba-2f2c-44fa-bbd6-a8e395b01db3", resourceCulture);
            }
        }
        
        internal static string _34c0bae7_0968_4ecd_9a36_d9ca7ddd3003 {
            get {
                return ResourceManager.GetString("34c0bae7-0968-4ecd-9a36-d9ca7ddd3003", resourceCulture);
            }
        }
        
        internal static string _34c7d6d4_dbdd_46c9_945d_dc92196de064 {
            get {
                return ResourceManager.GetString("34c7d6d4-dbdd-46c9-945d-dc92196de064", resourceCulture);
            }
        }
        
        internal static string _34caafd8_4bfb_41a2_8811_96698997c0ed {
            get {
                return ResourceManager.GetString("34caafd8-4bfb-41a2-8811-96698997c0ed", resourceCulture);
            }
        }
        
        internal static string _34cae6c2_9134_45af_aabb_dc221f24870e {
            get {
                return ResourceManager.GetString("34cae6c2-9134-45af-aabb-dc221f24870e", resourceCulture);
            }
        }
        
        internal static string _34d5b311_8a5e_485f_aa9c_f00f04256003 {
            get {
                return ResourceManager.GetString("34d5b311-8a5e-485f-aa9c-f00f04256003", resourceCulture);
            }
        }
        
        internal static string _34e0529e_693c_4c20_99b6_4e52a37ae722 {
            get {
                return ResourceManager.GetString("34e0529e-693c-4c20-99b6-4e52a37ae722", resourceCulture);
            }
        }
        
        internal static string _34e0597e_ccf0_47df_bb68_0b87187bb0f2 {
            get {
                return ResourceManager.GetString("34e0597e-ccf0-47df-bb68-0b87187bb0f2", resourceCulture);
            }
        }
        
        internal static string _34e2c625_ca09_4c76_bdc2_e4d170eb33bc {
            get {
                return ResourceManager.GetString("34e2c625-ca09-4c76-bdc2-e4d170eb33bc", resourceCulture);
            }
        }
        
        internal static string _34e2ff2d_f218_4213_ac88_043f10bb0879 {
            get {
                return ResourceManager.GetString("34e2ff2d-f218-4213-ac88-043f10bb0879", resourceCulture);
            }
        }
        
        internal static string _34e6385e_ab65_41f6_9196_2d65f5bdae21 {
            get {
                return ResourceManager.GetString("34e6385e-ab65-41f6-9196-2d65f5bdae21", resourceCulture);
            }
        }
        
        internal static string _34ec4ba0_46a1_46ba_a274_dfb66f27b3a4 {
            get {
                return ResourceManager.GetString("34ec4ba0-46a1-46ba-a274-dfb66f27b3a4", resourceCulture);
            }
        }
        
        internal static string _34ee6d6a_2a08_4df4_85af_3a7675f95221 {
            get {
                return ResourceManager.GetString("34ee6d6a-2a08-4df4-85af-3a7675f95221", resourceCulture);
            }
        }
        
        internal static string _34f562ee_c381_4e0b_9a1c_bdd886d0019b {
            get {
                return ResourceManager.GetString("34f562ee-c381-4e0b-9a1c-bdd886d0019b", resourceCulture);
            }
        }
        
        internal static string _35064ffd_f7d5_4880_a02f_ccf114fa49af {
            get {
                return ResourceManager.GetString("35064ffd-f7d5-4880-a02f-ccf114fa49af", resourceCulture);
            }
        }
        
        internal static string _350a6941_b4fe_404a_9315_ac37cc91aeac {
            get {
                return ResourceManager.GetString("350a6941-b4fe-404a-9315-ac37cc91aeac", resourceCulture);
            }
        }
        
        internal static string _350d1e33_0a30_48e1_a30e_125be1eb7091 {
            get {
                return ResourceManager.GetString("350d1e33-0a30-48e1-a30e-125be1eb7091", resourceCulture);
            }
        }
        
        internal static string _351b4176_9069_48b0_8396_bbc88f6dda59 {
            get {
                return ResourceManager.GetString("351b4176-9069-48b0-8396-bbc88f6dda59", resourceCulture);
            }
        }
        
        internal static string _3525dbda_89e5_419a_a30f_1c8a5a28364d {
            get {
                return ResourceManager.GetString("3525dbda-89e5-419a-a30f-1c8a5a28364d", resourceCulture);
            }
        }
        
        internal static string _352abdae_c6c5_4ca7_9ef0_e47c627c68ac {
            get {
                return ResourceManager.GetString("352abdae-c6c5-4ca7-9ef0-e47c627c68ac", resourceCulture);
            }
        }
        
        internal static string _352da30a_acbc_47bc_8451_688cc98aa9a3 {
            get {
                return ResourceManager.GetString("352da30a-acbc-47bc-8451-688cc98aa9a3", resourceCulture);
            }
        }
        
        internal static string _3532d600_c285_44d4_a68b_a98d7d29d84c {
            get {
                return ResourceManager.GetString("3532d600-c285-44d4-a68b-a98d7d29d84c", resourceCulture);
            }
        }
        
        internal static string _35417334_4a06_4f62_9174_f21c02d6eb4a {
            get {
                return ResourceManager.GetString("35417334-4a06-4f62-9174-f21c02d6eb4a", resourceCulture);
            }
        }
        
        internal static string _35522f87_05da_40eb_9c6c_3c31f6080f88 {
            get {
                return ResourceManager.GetString("35522f87-05da-40eb-9c6c-3c31f6080f88", resourceCulture);
            }
        }
        
        internal static string _35562f04_7c12_44df_8bb4_ffa7f7d467c6 {
            get {
                return ResourceManager.GetString("35562f04-7c12-44df-8bb4-ffa7f7d467c6", resourceCulture);
            }
        }
        
        internal static string _355d0563_4d94_4478_9c45_c207a09224f2 {
            get {
                return ResourceManager.GetString("355d0563-4d94-4478-9c45-c207a09224f2", resourceCulture);
            }
        }
        
        internal static string _3561ed43_429f_4b7a_9f19_ad0e29db2800 {
            get {
                return ResourceManager.GetString("3561ed43-429f-4b7a-9f19-ad0e29db2800", resourceCulture);
            }
        }
        
        internal static string _356511af_99af_45fb_8cdc_39953de5b07e {
            get {
                return ResourceManager.GetString("356511af-99af-45fb-8cdc-39953de5b07e", resourceCulture);
            }
        }
        
        internal static string _356bbbc4_7f76_4c1f_9dd3_e7b2143b599c {
            get {
                return ResourceManager.GetString("356bbbc4-7f76-4c1f-9dd3-e7b2143b599c", resourceCulture);
            }
        }
        
        internal static string _356ee526_246e_45d0_a914_4437830b2c9e {
            get {
                return ResourceManager.GetString("356ee526-246e-45d0-a914-4437830b2c9e", resourceCulture);
            }
        }
        
        internal static string _356fa9c8_1e70_4eb9_a8b6_53de45bc8793 {
            get {
                return ResourceManager.GetString("356fa9c8-1e70-4eb9-a8b6-53de45bc8793", resourceCulture);
            }
        }
        
        internal static string _356fd096_a389_4e60_b51a_028fa278280d {
            get {
                return ResourceManager.GetString("356fd096-a389-4e60-b51a-028fa278280d", resourceCulture);
            }
        }
        
        internal static string _358415ce_7554_4060_972e_c8c84b9ef8cb {
            get {
                return ResourceManager.GetString("358415ce-7554-4060-972e-c8c84b9ef8cb", resourceCulture);
            }
        }
        
        internal static string _358c894c_289b_44e7_99eb_b1c0112144a8 {
            get {
                return ResourceManager.GetString("358c894c-289b-44e7-99eb-b1c0112144a8", resourceCulture);
            }
        }
        
        internal static string _35900681_a7a5_484b_8d78_9ef3bee9de7c {
            get {
                return ResourceManager.GetString("35900681-a7a5-484b-8d78-9ef3bee9de7c", resourceCulture);
            }
        }
        
        internal static string _35994e0e_5bae_44e0_be7d_86121288ce6c {
            get {
                return ResourceManager.GetString("35994e0e-5bae-44e0-be7d-86121288ce6c", resourceCulture);
            }
        }
        
        internal static string _359ee530_f37e_40fb_b05e_6e617f3b1a5c {
            get {
                return ResourceManager.GetString("359ee530-f37e-40fb-b05e-6e617f3b1a5c", resourceCulture);
            }
        }
        
        internal static string _35a4a4ed_92cc_452b_89c1_82d2c50f1e41 {
            get {
                return ResourceManager.GetString("35a4a4ed-92cc-452b-89c1-82d2c50f1e41", resourceCulture);
            }
        }
        
        internal static string _35b21c24_cf9a_48a1_9948_c38154e8f0fd {
            get {
                return ResourceManager.GetString("35b21c24-cf9a-48a1-9948-c38154e8f0fd", resourceCulture);
            }
        }
        
        internal static string _35b539c7_dffa_42bf_8993_6eb6646d1950 {
            get {
                return ResourceManager.GetString("35b539c7-dffa-42bf-8993-6eb6646d1950", resourceCulture);
            }
        }
        
        internal static string _35bdd50c_5a8f_4a14_97b6_b355426c4bb1 {
            get {
                return ResourceManager.GetString("35bdd50c-5a8f-4a14-97b6-b355426c4bb1", resourceCulture);
            }
        }
        
        internal static string _35bf3d8f_e127_4c0d_9d97_2466cbb73057 {
            get {
                return ResourceManager.GetString("35bf3d8f-e127-4c0d-9d97-2466cbb73057", resourceCulture);
            }
        }
        
        internal static string _35c1f60d_fc9a_4e1f_af11_34c2f931418e {
            get {
                return ResourceManager.GetString("35c1f60d-fc9a-4e1f-af11-34c2f931418e", resourceCulture);
            }
        }
        
        internal static string _35c8d2b0_dcd3_4281_88c9_441f8bbd47e9 {
            get {
                return ResourceManager.GetString("35c8d2b0-dcd3-4281-88c9-441f8bbd47e9", resourceCulture);
            }
        }
        
        internal static string _35d1e90c_6555_42c5_a86c_de99aff13b6f {
            get {
                return ResourceManager.GetString("35d1e90c-6555-42c5-a86c-de99aff13b6f", resourceCulture);
            }
        }
        
        internal static string _35d1fa0f_25c2_4eea_8abc_af55785f0848 {
            get {
                return ResourceManager.GetString("35d1fa0f-25c2-4eea-8abc-af55785f0848", resourceCulture);
            }
        }
        
        internal static string _35d8b670_eece_4677_909d_c486cca265be {
            get {
                return ResourceManager.GetString("35d8b670-eece-4677-909d-c486cca265be", resourceCulture);
            }
        }
        
        internal static string _35edd756_d077_4bc9_a1ef_370ab0412c66 {
            get {
                return ResourceManager.GetString("35edd756-d077-4bc9-a1ef-370ab0412c66", resourceCulture);
            }
        }
        
        internal static string _35efb14b_2d53_4fd6_bbe3_980e20cef240 {
            get {
                return ResourceManager.GetString("35efb14b-2d53-4fd6-bbe3-980e20cef240", resourceCulture);
            }
        }
        
        internal static string _36027f7d_4ba7_46c1_b795_c143e7004359 {
            get {
                return ResourceManager.GetString("36027f7d-4ba7-46c1-b795-c143e7004359", resourceCulture);
            }
        }
        
        internal static string _360a5c13_3f08_4a14_88b0_c201c89e0bcc {
            get {
                return ResourceManager.GetString("360a5c13-3f08-4a14-88b0-c201c89e0bcc", resourceCulture);
            }
        }
        
        internal static string _360afa27_06e0_4d81_9e7d_bbc8c4984832 {
            get {
                return ResourceManager.GetString("360afa27-06e0-4d81-9e7d-bbc8c4984832", resourceCulture);
            }
        }
    }
}
