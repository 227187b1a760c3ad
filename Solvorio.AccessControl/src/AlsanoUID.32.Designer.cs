namespace Solvorio.AccessControl {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class AlsanoUID {
        
        internal static string _80bda53d_d43a_4141_830c_098da7053d97 {
            get {
                return ResourceManager.GetString("80bda53d-d43a-4141-830c-098da7053d97", resourceCulture);
            }
        }
        
        internal static string _80c0ba19_3b1c_412b_8f2d_e8f09cd9137f {
            get {
                return ResourceManager.GetString("80c0ba19-3b1c-412b-8f2d-e8f09cd9137f", resourceCulture);
            }
        }
        
        internal static string _80cf1e69_0f37_4104_9df4_b7fab91efa0c {
            get {
                return ResourceManager.GetString("80cf1e69-0f37-4104-9df4-b7fab91efa0c", resourceCulture);
            }
        }
        
        internal static string _80d453a5_5203_4726_b6be_f2ec53bd8ad2 {
            get {
                return ResourceManager.GetString("80d453a5-5203-4726-b6be-f2ec53bd8ad2", resourceCulture);
            }
        }
        
        internal static string _80d964e4_d8c3_451b_ab5e_e6b117cd2561 {
            get {
                return ResourceManager.GetString("80d964e4-d8c3-451b-ab5e-e6b117cd2561", resourceCulture);
            }
        }
        
        internal static string _80dead3e_e500_4aae_b438_1abafa3bb3d7 {
            get {
                return ResourceManager.GetString("80dead3e-e500-4aae-b438-1abafa3bb3d7", resourceCulture);
            }
        }
        
        internal static string _80e2b99f_4155_4813_9cf9_ab50631d1bb7 {
            get {
                return ResourceManager.GetString("80e2b99f-4155-4813-9cf9-ab50631d1bb7", resourceCulture);
            }
        }
        
        internal static string _80eb4576_618a_412d_85cf_849a7b994b77 {
            get {
                return ResourceManager.GetString("80eb4576-618a-412d-85cf-849a7b994b77", resourceCulture);
            }
        }
        
        internal static string _80ef8ff2_a261_49cf_a4d3_5652aac398fd {
            get {
                return ResourceManager.GetString("80ef8ff2-a261-49cf-a4d3-5652aac398fd", resourceCulture);
            }
        }
        
        internal static string _80f29b92_2f6d_4c0c_a5fe_8b779257e4c6 {
            get {
                return ResourceManager.GetString("80f29b92-2f6d-4c0c-a5fe-8b779257e4c6", resourceCulture);
            }
        }
        
        internal static string _80f32d1c_4ca4_4e35_bd94_b9cae9a3da27 {
            get {
                return ResourceManager.GetString("80f32d1c-4ca4-4e35-bd94-b9cae9a3da27", resourceCulture);
            }
        }
        
        internal static string _80f3e262_8667_4876_ada4_df7e092cf934 {
            get {
                return ResourceManager.GetString("80f3e262-8667-4876-ada4-df7e092cf934", resourceCulture);
            }
        }
        
        internal static string _80f681d5_0546_4627_9853_ba6e2a8e4ffd {
            get {
                return ResourceManager.GetString("80f681d5-0546-4627-9853-ba6e2a8e4ffd", resourceCulture);
            }
        }
        
        internal static string _80fb1493_482e_4f83_b9dd_f8f8e4c674d9 {
            get {
                return ResourceManager.GetString("80fb1493-482e-4f83-b9dd-f8f8e4c674d9", resourceCulture);
            }
        }
        
        internal static string _8103c07c_569f_4588_b12a_434462431aa3 {
            get {
                return ResourceManager.GetString("8103c07c-569f-4588-b12a-434462431aa3", resourceCulture);
            }
        }
        
        internal static string _810be48d_5f05_4539_95a6_c80fe639d18f {
            get {
                return ResourceManager.GetString("810be48d-5f05-4539-95a6-c80fe639d18f", resourceCulture);
            }
        }
        
        internal static string _8112046e_23b5_4959_ac66_5474531e38c2 {
            get {
                return ResourceManager.GetString("8112046e-23b5-4959-ac66-5474531e38c2", resourceCulture);
            }
        }
        
        internal static string _811334a6_44f4_45cd_9012_68f9e4e08157 {
            get {
                return ResourceManager.GetString("811334a6-44f4-45cd-9012-68f9e4e08157", resourceCulture);
            }
        }
        
        internal static string _81175a2b_6dd3_495b_a0c9_c1f35d61b213 {
            get {
                return ResourceManager.GetString("81175a2b-6dd3-495b-a0c9-c1f35d61b213", resourceCulture);
            }
        }
        
        internal static string _811a9663_6b37_4477_b285_102de8fe2444 {
            get {
                return ResourceManager.GetString("811a9663-6b37-4477-b285-102de8fe2444", resourceCulture);
            }
        }
        
        internal static string _811d9684_eb06_4c4f_a7b1_a98902d6e2f9 {
            get {
                return ResourceManager.GetString("811d9684-eb06-4c4f-a7b1-a98902d6e2f9", resourceCulture);
            }
        }
        
        internal static string _81211ce4_5c54_4754_a15f_9b60d69b1dbd {
            get {
                return ResourceManager.GetString("81211ce4-5c54-4754-a15f-9b60d69b1dbd", resourceCulture);
            }
        }
        
        internal static string _8121fa5b_8d38_4abf_9882_189afdf954f6 {
            get {
                return ResourceManager.GetString("8121fa5b-8d38-4abf-9882-189afdf954f6", resourceCulture);
            }
        }
        
        internal static string _812489d2_a878_426c_93c3_8a2d74c4120d {
            get {
                return ResourceManager.GetString("812489d2-a878-426c-93c3-8a2d74c4120d", resourceCulture);
            }
        }
        
        internal static string _8125c58c_4be8_48ff_8344_8111f7a7ad59 {
            get {
                return ResourceManager.GetString("8125c58c-4be8-48ff-8344-8111f7a7ad59", resourceCulture);
            }
        }
        
        internal static string _81319c46_0125_4ca7_9a8b_40cce79179eb {
            get {
                return ResourceManager.GetString("81319c46-0125-4ca7-9a8b-40cce79179eb", resourceCulture);
            }
        }
        
        internal static string _8131df35_dd52_4a5d_a04d_a9b093e8ed7f {
            get {
                return ResourceManager.GetString("8131df35-dd52-4a5d-a04d-a9b093e8ed7f", resourceCulture);
            }
        }
        
        internal static string _813d885e_49c3_4999_bfe6_bd5a0b5d86d6 {
            get {
                return ResourceManager.GetString("813d885e-49c3-4999-bfe6-bd5a0b5d86d6", resourceCulture);
            }
        }
        
        internal static string _813dc90e_deba_4a70_8e6a_21c1b90ef418 {
            get {
                return ResourceManager.GetString("813dc90e-deba-4a70-8e6a-21c1b90ef418", resourceCulture);
            }
        }
        
        internal static string _8147a3f7_839c_4417_8332_c0e197d9ddd3 {
            get {
                return ResourceManager.GetString("8147a3f7-839c-4417-8332-c0e197d9ddd3", resourceCulture);
            }
        }
        
        internal static string _81484561_ceee_4a68_a24e_aee7276f6a22 {
            get {
                return ResourceManager.GetString("81484561-ceee-4a68-a24e-aee7276f6a22", resourceCulture);
            }
        }
        
        internal static string _81555ce4_cb46_4716_a25c_25d69d0cd97a {
            get {
                return ResourceManager.GetString("81555ce4-cb46-4716-a25c-25d69d0cd97a", resourceCulture);
            }
        }
        
        internal static string _8159460a_19fa_4f5e_a032_09a8374c35d4 {
            get {
                return ResourceManager.GetString("8159460a-19fa-4f5e-a032-09a8374c35d4", resourceCulture);
            }
        }
        
        internal static string _815bf439_b089_4067_a6dd_0c114e619dc0 {
            get {
                return ResourceManager.GetString("815bf439-b089-4067-a6dd-0c114e619dc0", resourceCulture);
            }
        }
        
        internal static string _81620ac0_b2ef_4ba9_a55b_2a7768b16974 {
            get {
                return ResourceManager.GetString("81620ac0-b2ef-4ba9-a55b-2a7768b16974", resourceCulture);
            }
        }
        
        internal static string _8162ab34_52b0_4708_9faf_84c62a6b4742 {
            get {
                return ResourceManager.GetString("8162ab34-52b0-4708-9faf-84c62a6b4742", resourceCulture);
            }
        }
        
        internal static string _81664f75_63e9_42ef_8230_283223ffaac2 {
            get {
                return ResourceManager.GetString("81664f75-63e9-42ef-8230-283223ffaac2", resourceCulture);
            }
        }
        
        internal static string _816abc5c_94b0_45e6_82e0_5b277c24c179 {
            get {
                return ResourceManager.GetString("816abc5c-94b0-45e6-82e0-5b277c24c179", resourceCulture);
            }
        }
        
        internal static string _817045ca_3fd0_496d_bf03_4dbc12fc42cc {
            get {
                return ResourceManager.GetString("817045ca-3fd0-496d-bf03-4dbc12fc42cc", resourceCulture);
            }
        }
        
        internal static string _817346ef_000b_4bf0_90ee_59c9313d0fa8 {
            get {
                return ResourceManager.GetString("817346ef-000b-4bf0-90ee-59c9313d0fa8", resourceCulture);
            }
        }
        
        internal static string _8178f6fc_4404_42a7_b1c8_69b7d4a27764 {
            get {
                return ResourceManager.GetString("8178f6fc-4404-42a7-b1c8-69b7d4a27764", resourceCulture);
            }
        }
        
        internal static string _8189773e_ad59_4bf4_a5d4_07f69a701bbf {
            get {
                return ResourceManager.GetString("8189773e-ad59-4bf4-a5d4-07f69a701bbf", resourceCulture);
            }
        }
        
        internal static string _8190ad43_d077_4ccf_8d19_cdf753a7aff5 {
            get {
                return ResourceManager.GetString("8190ad43-d077-4ccf-8d19-cdf753a7aff5", resourceCulture);
            }
        }
        
        internal static string _81911913_6ded_4f83_9b45_9d25af3a2c74 {
            get {
                return ResourceManager.GetString("81911913-6ded-4f83-9b45-9d25af3a2c74", resourceCulture);
            }
        }
        
        internal static string _81949821_a69f_4793_8c29_e3e3c963e7af {
            get {
                return ResourceManager.GetString("81949821-a69f-4793-8c29-e3e3c963e7af", resourceCulture);
            }
        }
        
        internal static string _8196aef2_b892_4c01_a699_a7ef1b3483a7 {
            get {
                return ResourceManager.GetString("8196aef2-b892-4c01-a699-a7ef1b3483a7", resourceCulture);
            }
        }
        
        internal static string _81997681_9c5d_4bf6_b564_4a4d2ec6aa3d {
            get {
                return ResourceManager.GetString("81997681-9c5d-4bf6-b564-4a4d2ec6aa3d", resourceCulture);
            }
        }
        
        internal static string _819e79fc_a797_4f48_9bda_c397bd76ffb5 {
            get {
                return ResourceManager.GetString("819e79fc-a797-4f48-9bda-c397bd76ffb5", resourceCulture);
            }
        }
        
        internal static string _81a53eb7_9e17_4334_8aee_bc61ffc00d66 {
            get {
                return ResourceManager.GetString("81a53eb7-9e17-4334-8aee-bc61ffc00d66", resourceCulture);
            }
        }
        
        internal static string _81b2a2d9_f335_465c_b5d5_c1fc9b4a95bc {
            get {
                return ResourceManager.GetString("81b2a2d9-f335-465c-b5d5-c1fc9b4a95bc", resourceCulture);
            }
        }
        
        internal static string _81b55c7e_342c_443e_9c0d_965a0363fb3c {
            get {
                return ResourceManager.GetString("81b55c7e-342c-443e-9c0d-965a0363fb3c", resourceCulture);
            }
        }
        
        internal static string _81b7c834_7691_4d36_b418_26f3833d2556 {
            get {
                return ResourceManager.GetString("81b7c834-7691-4d36-b418-26f3833d2556", resourceCulture);
            }
        }
        
        internal static string _81cab676_ffd6_4d66_b302_f39d12ab356e {
            get {
                return ResourceManager.GetString("81cab676-ffd6-4d66-b302-f39d12ab356e", resourceCulture);
            }
        }
        
        internal static string _81d192fe_2b7b_427d_b3f5_c3ef76314371 {
            get {
                return ResourceManager.GetString("81d192fe-2b7b-427d-b3f5-c3ef76314371", resourceCulture);
            }
        }
        
        internal static string _81dff4d7_8c93_400d_b3b0_de74594766ff {
            get {
                return ResourceManager.GetString("81dff4d7-8c93-400d-b3b0-de74594766ff", resourceCulture);
            }
        }
        
        internal static string _81e31cac_f006_4e04_b219_28d3714020ea {
            get {
                return ResourceManager.GetString("81e31cac-f006-4e04-b219-28d3714020ea", resourceCulture);
            }
        }
        
        internal static string _81e3d07a_2ede_47da_9702_904549c81481 {
            get {
                return ResourceManager.GetString("81e3d07a-2ede-47da-9702-904549c81481", resourceCulture);
            }
        }
        
        internal static string _81eb7eeb_7463_40cb_80b7_65ab7dd45dc5 {
            get {
                return ResourceManager.GetString("81eb7eeb-7463-40cb-80b7-65ab7dd45dc5", resourceCulture);
            }
        }
        
        internal static string _81ec3ec0_6d85_46b7_bbd1_c3a55c062b44 {
            get {
                return ResourceManager.GetString("81ec3ec0-6d85-46b7-bbd1-c3a55c062b44", resourceCulture);
            }
        }
        
        internal static string _81ef9724_888d_4e92_ad68_81274a1dfa49 {
            get {
                return ResourceManager.GetString("81ef9724-888d-4e92-ad68-81274a1dfa49", resourceCulture);
            }
        }
        
        internal static string _8209d443_15fe_45ac_8ced_2066aa004d27 {
            get {
                return ResourceManager.GetString("8209d443-15fe-45ac-8ced-2066aa004d27", resourceCulture);
            }
        }
        
        internal static string _82142f20_042e_4bc1_ae10_a9fbe7862f0b {
            get {
                return ResourceManager.GetString("82142f20-042e-4bc1-ae10-a9fbe7862f0b", resourceCulture);
            }
        }
        
        internal static string _82168a26_b09b_4215_bf69_dce77c76b75a {
            get {
                return ResourceManager.GetString("82168a26-b09b-4215-bf69-dce77c76b75a", resourceCulture);
            }
        }
        
        internal static string _821f0160_ce6e_4764_9fe2_e529b3ea63d6 {
            get {
                return ResourceManager.GetString("821f0160-ce6e-4764-9fe2-e529b3ea63d6", resourceCulture);
            }
        }
        
        internal static string _82362dce_6de6_486d_98a9_61d988023e19 {
            get {
                return ResourceManager.GetString("82362dce-6de6-486d-98a9-61d988023e19", resourceCulture);
            }
        }
        
        internal static string _82393889_571e_45c8_9c9a_3e1b7e6552b0 {
            get {
                return ResourceManager.GetString("82393889-571e-45c8-9c9a-3e1b7e6552b0", resourceCulture);
            }
        }
        
        internal static string _8244efce_b59a_41d9_9706_bda5d01be7d8 {
            get {
                return ResourceManager.GetString("8244efce-b59a-41d9-9706-bda5d01be7d8", resourceCulture);
            }
        }
        
        internal static string _8246552d_5e1f_4d7c_9707_e285cdfe96aa {
            get {
                return ResourceManager.GetString("8246552d-5e1f-4d7c-9707-e285cdfe96aa", resourceCulture);
            }
        }
        
        internal static string _8246966f_c1d5_4d22_a25e_b5c88308825d {
            get {
                return ResourceManager.GetString("8246966f-c1d5-4d22-a25e-b5c88308825d", resourceCulture);
            }
        }
        
        internal static string _8246a2d3_6aac_4250_9fde_9479b5f4197f {
            get {
                return ResourceManager.GetString("8246a2d3-6aac-4250-9fde-9479b5f4197f", resourceCulture);
            }
        }
        
        internal static string _82484273_16c5_497f_8fea_892d50d40ff2 {
            get {
                return ResourceManager.GetString("82484273-16c5-497f-8fea-892d50d40ff2", resourceCulture);
            }
        }
        
        internal static string _8249eca8_5b2c_46a4_a93d_0df4f6fdf962 {
            get {
                return ResourceManager.GetString("8249eca8-5b2c-46a4-a93d-0df4f6fdf962", resourceCulture);
            }
        }
        
        internal static string _82504b51_cef8_459c_bcc5_e9768b4b6b3b {
            get {
                return ResourceManager.GetString("82504b51-cef8-459c-bcc5-e9768b4b6b3b", resourceCulture);
            }
        }
        
        internal static string _82504eb1_5984_4aee_9942_0bbcfe070992 {
            get {
                return ResourceManager.GetString("82504eb1-5984-4aee-9942-0bbcfe070992", resourceCulture);
            }
        }
        
        internal static string _8250d145_26fd_46a6_b1a8_606382cc5e3a {
            get {
                return ResourceManager.GetString("8250d145-26fd-46a6-b1a8-606382cc5e3a", resourceCulture);
            }
        }
        
        internal static string _8254e8fe_56ce_4d18_ad16_3ee58f768529 {
            get {
                return ResourceManager.GetString("8254e8fe-56ce-4d18-ad16-3ee58f768529", resourceCulture);
            }
        }
        
        internal static string _8256f2ef_a3d6_43bd_aa97_13618d28e2fb {
            get {
                return ResourceManager.GetString("8256f2ef-a3d6-43bd-aa97-13618d28e2fb", resourceCulture);
            }
        }
        
        internal static string _8259b37e_fa6c_4ac5_86af_edd8ef8acee7 {
            get {
                return ResourceManager.GetString("8259b37e-fa6c-4ac5-86af-edd8ef8acee7", resourceCulture);
            }
        }
        
        internal static string _825e5a23_e569_43e3_9ff0_4ae19350867a {
            get {
                return ResourceManager.GetString("825e5a23-e569-43e3-9ff0-4ae19350867a", resourceCulture);
            }
        }
        
        internal static string _82669345_825a_46a9_bd8d_60d0db53b727 {
            get {
                return ResourceManager.GetString("82669345-825a-46a9-bd8d-60d0db53b727", resourceCulture);
            }
        }
        
        internal static string _82692781_3998_46a7_b444_abe13cd22d42 {
            get {
                return ResourceManager.GetString("82692781-3998-46a7-b444-abe13cd22d42", resourceCulture);
            }
        }
        
        internal static string _826dc76b_f941_4237_86d8_33f0600f27f9 {
            get {
                return ResourceManager.GetString("826dc76b-f941-4237-86d8-33f0600f27f9", resourceCulture);
            }
        }
        
        internal static string _826eda0e_57a5_4dfe_96f7_13d8c07ed58d {
            get {
                return ResourceManager.GetString("826eda0e-57a5-4dfe-96f7-13d8c07ed58d", resourceCulture);
            }
        }
        
        internal static string _8272c018_08ca_4827_a54e_61702b8b05ce {
            get {
                return ResourceManager.GetString("8272c018-08ca-4827-a54e-61702b8b05ce", resourceCulture);
            }
        }
        
        internal static string _82730795_a937_4d79_8149_601e3e577de2 {
            get {
                return ResourceManager.GetString("82730795-a937-4d79-8149-601e3e577de2", resourceCulture);
            }
        }
        
        internal static string _8273edc9_c089_4bec_a2a9_b91ede2bb8a8 {
            get {
                return ResourceManager.GetString("8273edc9-c089-4bec-a2a9-b91ede2bb8a8", resourceCulture);
            }
        }
        
        internal static string _827808e5_0195_4c42_9b3a_e23184d7736a {
            get {
                return ResourceManager.GetString("827808e5-0195-4c42-9b3a-e23184d7736a", resourceCulture);
            }
        }
        
        internal static string _8278c6de_6615_4190_add1_ced3e7b57117 {
            get {
                return ResourceManager.GetString("8278c6de-6615-4190-add1-ced3e7b57117", resourceCulture);
            }
        }
        
        internal static string _827f23a1_5da5_4292_9b78_92da1b8cc097 {
            get {
                return ResourceManager.GetString("827f23a1-5da5-4292-9b78-92da1b8cc097", resourceCulture);
            }
        }
        
        internal static string _8284612b_9b16_4c56_a825_022cd2e3e430 {
            get {
                return ResourceManager.GetString("8284612b-9b16-4c56-a825-022cd2e3e430", resourceCulture);
            }
        }
        
        internal static string _828c90a7_e80e_49a3_ae24_210a4c0f1477 {
            get {
                return ResourceManager.GetString("828c90a7-e80e-49a3-ae24-210a4c0f1477", resourceCulture);
            }
        }
        
        internal static string _8292f35b_f0b6_4353_a73a_f52daa0320a6 {
            get {
                return ResourceManager.GetString("8292f35b-f0b6-4353-a73a-f52daa0320a6", resourceCulture);
            }
        }
        
        internal static string _829f4eff_6c84_43e7_ad57_10be25326709 {
            get {
                return ResourceManager.GetString("829f4eff-6c84-43e7-ad57-10be25326709", resourceCulture);
            }
        }
        
        internal static string _82a88bed_bff5_449e_b55a_8e70cdbb6020 {
            get {
                return ResourceManager.GetString("82a88bed-bff5-449e-b55a-8e70cdbb6020", resourceCulture);
            }
        }
        
        internal static string _82ab838e_cbec_47b6_9001_8af0051cb2ee {
            get {
                return ResourceManager.GetString("82ab838e-cbec-47b6-9001-8af0051cb2ee", resourceCulture);
            }
        }
        
        internal static string _82ad299b_7d4f_4c76_8a79_b812e298b134 {
            get {
                return ResourceManager.GetString("82ad299b-7d4f-4c76-8a79-b812e298b134", resourceCulture);
            }
        }
        
        internal static string _82ad4c7f_30a6_4395_a191_a30d82b73534 {
            get {
                return ResourceManager.GetString("82ad4c7f-30a6-4395-a191-a30d82b73534", resourceCulture);
            }
        }
        
        internal static string _82ae63e4_7296_4b11_b351_240b77c6b9da {
            get {
                return ResourceManager.GetString("82ae63e4-7296-4b11-b351-240b77c6b9da", resourceCulture);
            }
        }
        
        internal static string _82ae95d7_da1f_445b_ad39_6448d84b79e7 {
            get {
                return ResourceManager.GetString("82ae95d7-da1f-445b-ad39-6448d84b79e7", resourceCulture);
            }
        }
        
        internal static string _82bb1249_fdc5_42d7_8d68_dc1e28fe770a {
            get {
                return ResourceManager.GetString("82bb1249-fdc5-42d7-8d68-dc1e28fe770a", resourceCulture);
            }
        }
        
        internal static string _82c2eee2_f49b_40c6_a6f0_5944d586a6b5 {
            get {
                return ResourceManager.GetString("82c2eee2-f49b-40c6-a6f0-5944d586a6b5", resourceCulture);
            }
        }
        
        internal static string _82cb0a51_ca14_4109_b5be_9ca3a81ec16e {
            get {
                return ResourceManager.GetString("82cb0a51-ca14-4109-b5be-9ca3a81ec16e", resourceCulture);
            }
        }
        
        internal static string _82d91754_4036_42dd_b792_c90b50c1113e {
            get {
                return ResourceManager.GetString("82d91754-4036-42dd-b792-c90b50c1113e", resourceCulture);
            }
        }
        
        internal static string _82e63118_0282_4bc8_ba53_468dc907dcd7 {
            get {
                return ResourceManager.GetString("82e63118-0282-4bc8-ba53-468dc907dcd7", resourceCulture);
            }
        }
        
        internal static string _82e75ac8_e114_4815_9d9b_0fa31f6cc141 {
            get {
                return ResourceManager.GetString("82e75ac8-e114-4815-9d9b-0fa31f6cc141", resourceCulture);
            }
        }
        
        internal static string _82fd2ecc_4ed4_4666_92b2_2a385d8c1903 {
            get {
                return ResourceManager.GetString("82fd2ecc-4ed4-4666-92b2-2a385d8c1903", resourceCulture);
            }
        }
        
        internal static string _83048061_43ab_4581_99cb_91dfdec199eb {
            get {
                return ResourceManager.GetString("83048061-43ab-4581-99cb-91dfdec199eb", resourceCulture);
            }
        }
        
        internal static string _83061ccc_2751_46d3_ab87_6c5b845cc376 {
            get {
                return ResourceManager.GetString("83061ccc-2751-46d3-ab87-6c5b845cc376", resourceCulture);
            }
        }
        
        internal static string _830ad2da_9319_436b_98f5_c4f564e70143 {
            get {
                return ResourceManager.GetString("830ad2da-9319-436b-98f5-c4f564e70143", resourceCulture);
            }
        }
        
        internal static string _8315c66a_1343_4234_ae57_a0233733d971 {
            get {
                return ResourceManager.GetString("8315c66a-1343-4234-ae57-a0233733d971", resourceCulture);
            }
        }
        
        internal static string _831791e0_79d7_493e_95ea_9bfe8edfff00 {
            get {
                return ResourceManager.GetString("831791e0-79d7-493e-95ea-9bfe8edfff00", resourceCulture);
            }
        }
        
        internal static string _831ea08c_58bd_4a56_9db4_3e2dcce8d3c1 {
            get {
                return ResourceManager.GetString("831ea08c-58bd-4a56-9db4-3e2dcce8d3c1", resourceCulture);
            }
        }
        
        internal static string _832354c2_5cdf_4be8_a481_b2fb3ce55a90 {
            get {
                return ResourceManager.GetString("832354c2-5cdf-4be8-a481-b2fb3ce55a90", resourceCulture);
            }
        }
        
        internal static string _832633af_7bb7_424e_9a5d_e9f86f0e7c3c {
            get {
                return ResourceManager.GetString("832633af-7bb7-424e-9a5d-e9f86f0e7c3c", resourceCulture);
            }
        }
        
        internal static string _8326c7cf_94b9_4dcd_a527_726facdac29c {
            get {
                return ResourceManager.GetString("8326c7cf-94b9-4dcd-a527-726facdac29c", resourceCulture);
            }
        }
        
        internal static string _832c77ec_8d96_4c79_bb4e_78ac81cfbe81 {
            get {
                return ResourceManager.GetString("832c77ec-8d96-4c79-bb4e-78ac81cfbe81", resourceCulture);
            }
        }
        
        internal static string _832dc1d8_5ae8_4c76_aa91_fe6427d077a4 {
            get {
                return ResourceManager.GetString("832dc1d8-5ae8-4c76-aa91-fe6427d077a4", resourceCulture);
            }
        }
        
        internal static string _8331a79b_0c7a_4207_a942_fa9e4391a048 {
            get {
                return ResourceManager.GetString("8331a79b-0c7a-4207-a942-fa9e4391a048", resourceCulture);
            }
        }
        
        internal static string _8335995d_6dba_4cc2_bc00_00aa72868a5d {
            get {
                return ResourceManager.GetString("8335995d-6dba-4cc2-bc00-00aa72868a5d", resourceCulture);
            }
        }
        
        internal static string _8342b939_e099_4045_81e4_77230bb37d74 {
            get {
                return ResourceManager.GetString("8342b939-e099-4045-81e4-77230bb37d74", resourceCulture);
            }
        }
        
        internal static string _83484272_9f47_4090_bfe3_41cc38d23982 {
            get {
                return ResourceManager.GetString("83484272-9f47-4090-bfe3-41cc38d23982", resourceCulture);
            }
        }
        
        internal static string _834da981_0144_486f_94b1_fc6e4de20aef {
            get {
                return ResourceManager.GetString("834da981-0144-486f-94b1-fc6e4de20aef", resourceCulture);
            }
        }
        
        internal static string _834e580a_cb24_4493_b768_4e02e6fc13fc {
            get {
                return ResourceManager.GetString("834e580a-cb24-4493-b768-4e02e6fc13fc", resourceCulture);
            }
        }
        
        internal static string _835a61e8_9157_42d2_9e88_943b33a81eab {
            get {
                return ResourceManager.GetString("835a61e8-9157-42d2-9e88-943b33a81eab", resourceCulture);
            }
        }
        
        internal static string _835b2f6e_09cd_4cee_bb9d_e11d87fa8c21 {
            get {
                return ResourceManager.GetString("835b2f6e-09cd-4cee-bb9d-e11d87fa8c21", resourceCulture);
            }
        }
        
        internal static string _835fb1fd_2130_4054_afe0_0272d53ac0a8 {
            get {
                return ResourceManager.GetString("835fb1fd-2130-4054-afe0-0272d53ac0a8", resourceCulture);
            }
        }
        
        internal static string _836607c9_b2b2_48b4_b775_9c05cd82ee0e {
            get {
                return ResourceManager.GetString("836607c9-b2b2-48b4-b775-9c05cd82ee0e", resourceCulture);
            }
        }
        
        internal static string _8369a701_da7e_4552_9db4_3cee48bb3333 {
            get {
                return ResourceManager.GetString("8369a701-da7e-4552-9db4-3cee48bb3333", resourceCulture);
            }
        }
        
        internal static string _836c0c41_b768_4b09_96dc_bf4e00d27409 {
            get {
                return ResourceManager.GetString("836c0c41-b768-4b09-96dc-bf4e00d27409", resourceCulture);
            }
        }
        
        internal static string _836de1a2_c854_4a99_baa7_a0c6dd7eac38 {
            get {
                return ResourceManager.GetString("836de1a2-c854-4a99-baa7-a0c6dd7eac38", resourceCulture);
            }
        }
        
        internal static string _8374d70b_67b8_40f4_9344_42df95bf8703 {
            get {
                return ResourceManager.GetString("8374d70b-67b8-40f4-9344-42df95bf8703", resourceCulture);
            }
        }
        
        internal static string _8379a7a3_0bd3_4faa_a86f_a07aaefec77e {
            get {
                return ResourceManager.GetString("8379a7a3-0bd3-4faa-a86f-a07aaefec77e", resourceCulture);
            }
        }
        
        internal static string _8382fe2f_4aad_4dba_9b6d_d6c278be539f {
            get {
                return ResourceManager.GetString("8382fe2f-4aad-4dba-9b6d-d6c278be539f", resourceCulture);
            }
        }
        
        internal static string _83848826_2bad_4d67_8005_b842252a69e7 {
            get {
                return ResourceManager.GetString("83848826-2bad-4d67-8005-b842252a69e7", resourceCulture);
            }
        }
        
        internal static string _838cb352_bdd4_46a1_b852_fca0a9544503 {
            get {
                return ResourceManager.GetString("838cb352-bdd4-46a1-b852-fca0a9544503", resourceCulture);
            }
        }
        
        internal static string _838d62e0_96ea_46e0_af5b_d5011994be9f {
            get {
                return ResourceManager.GetString("838d62e0-96ea-46e0-af5b-d5011994be9f", resourceCulture);
            }
        }
        
        internal static string _8390443a_0527_4ee8_bd84_c8f4d3d5b763 {
            get {
                return ResourceManager.GetString("8390443a-0527-4ee8-bd84-c8f4d3d5b763", resourceCulture);
            }
        }
        
        internal static string _8397ec2d_5e7f_473a_84df_09af6008136e {
            get {
                return ResourceManager.GetString("8397ec2d-5e7f-473a-84df-09af6008136e", resourceCulture);
            }
        }
        
        internal static string _83a08474_61d7_48ee_823d_8c39f51574d1 {
            get {
                return ResourceManager.GetString("83a08474-61d7-48ee-823d-8c39f51574d1", resourceCulture);
            }
        }
        
        internal static string _83a20d6d_b861_4137_8d12_f74a0e69e7b3 {
            get {
                return ResourceManager.GetString("83a20d6d-b861-4137-8d12-f74a0e69e7b3", resourceCulture);
            }
        }
        
        internal static string _83a497b8_0cf6_4cc6_a9ee_4b14bf27c247 {
            get {
                return ResourceManager.GetString("83a497b8-0cf6-4cc6-a9ee-4b14bf27c247", resourceCulture);
            }
        }
        
        internal static string _83a99fb7_8f5a_4853_8fec_fa70cdb5645a {
            get {
                return ResourceManager.GetString("83a99fb7-8f5a-4853-8fec-fa70cdb5645a", resourceCulture);
            }
        }
        
        internal static string _83b9c163_205d_4233_a41e_5a7c3c1f99c8 {
            get {
                return ResourceManager.GetString("83b9c163-205d-4233-a41e-5a7c3c1f99c8", resourceCulture);
            }
        }
    }
}
