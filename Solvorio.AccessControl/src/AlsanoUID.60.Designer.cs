namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea2bf15a-c426-4d85-a9ff-ddccf41741b2 ähnelt.
        /// </summary>
        internal static string ea2bf15a_c426_4d85_a9ff_ddccf41741b2 {
            get {
                return ResourceManager.GetString("ea2bf15a-c426-4d85-a9ff-ddccf41741b2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea2c8fd2-6c03-4940-a214-b5f1eb306827 ähnelt.
        /// </summary>
        internal static string ea2c8fd2_6c03_4940_a214_b5f1eb306827 {
            get {
                return ResourceManager.GetString("ea2c8fd2-6c03-4940-a214-b5f1eb306827", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea2ee913-96fb-4846-8810-3b4e46f25cb7 ähnelt.
        /// </summary>
        internal static string ea2ee913_96fb_4846_8810_3b4e46f25cb7 {
            get {
                return ResourceManager.GetString("ea2ee913-96fb-4846-8810-3b4e46f25cb7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea2ff5d0-6ec2-4b66-a9a5-1841df30009e ähnelt.
        /// </summary>
        internal static string ea2ff5d0_6ec2_4b66_a9a5_1841df30009e {
            get {
                return ResourceManager.GetString("ea2ff5d0-6ec2-4b66-a9a5-1841df30009e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea38850d-7595-42c9-ba03-ca67bfee20f0 ähnelt.
        /// </summary>
        internal static string ea38850d_7595_42c9_ba03_ca67bfee20f0 {
            get {
                return ResourceManager.GetString("ea38850d-7595-42c9-ba03-ca67bfee20f0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea461d7e-b642-4122-b662-a9243b1aeb11 ähnelt.
        /// </summary>
        internal static string ea461d7e_b642_4122_b662_a9243b1aeb11 {
            get {
                return ResourceManager.GetString("ea461d7e-b642-4122-b662-a9243b1aeb11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea47b866-1ccd-4995-9951-898a642f06d2 ähnelt.
        /// </summary>
        internal static string ea47b866_1ccd_4995_9951_898a642f06d2 {
            get {
                return ResourceManager.GetString("ea47b866-1ccd-4995-9951-898a642f06d2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea57c29e-a103-4ffe-a7d5-10827d86d41a ähnelt.
        /// </summary>
        internal static string ea57c29e_a103_4ffe_a7d5_10827d86d41a {
            get {
                return ResourceManager.GetString("ea57c29e-a103-4ffe-a7d5-10827d86d41a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea5ab17a-b50f-4bee-9f8c-353089a32ad7 ähnelt.
        /// </summary>
        internal static string ea5ab17a_b50f_4bee_9f8c_353089a32ad7 {
            get {
                return ResourceManager.GetString("ea5ab17a-b50f-4bee-9f8c-353089a32ad7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea67b63f-e6fa-4d86-b018-b0527f9e60d8 ähnelt.
        /// </summary>
        internal static string ea67b63f_e6fa_4d86_b018_b0527f9e60d8 {
            get {
                return ResourceManager.GetString("ea67b63f-e6fa-4d86-b018-b0527f9e60d8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea7368b9-1f09-4e9b-8af7-86f487a4a139 ähnelt.
        /// </summary>
        internal static string ea7368b9_1f09_4e9b_8af7_86f487a4a139 {
            get {
                return ResourceManager.GetString("ea7368b9-1f09-4e9b-8af7-86f487a4a139", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea7ce8e8-c55c-487e-9870-28fb544807bb ähnelt.
        /// </summary>
        internal static string ea7ce8e8_c55c_487e_9870_28fb544807bb {
            get {
                return ResourceManager.GetString("ea7ce8e8-c55c-487e-9870-28fb544807bb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea8276b7-13c2-4bdd-b633-99617da065d1 ähnelt.
        /// </summary>
        internal static string ea8276b7_13c2_4bdd_b633_99617da065d1 {
            get {
                return ResourceManager.GetString("ea8276b7-13c2-4bdd-b633-99617da065d1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea84cfeb-c996-430c-817f-3238175295b7 ähnelt.
        /// </summary>
        internal static string ea84cfeb_c996_430c_817f_3238175295b7 {
            get {
                return ResourceManager.GetString("ea84cfeb-c996-430c-817f-3238175295b7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea8a9631-fae8-4ebf-990c-f3e373bf5c42 ähnelt.
        /// </summary>
        internal static string ea8a9631_fae8_4ebf_990c_f3e373bf5c42 {
            get {
                return ResourceManager.GetString("ea8a9631-fae8-4ebf-990c-f3e373bf5c42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea9109b4-3409-4f9e-bac1-1b20d5a7f402 ähnelt.
        /// </summary>
        internal static string ea9109b4_3409_4f9e_bac1_1b20d5a7f402 {
            get {
                return ResourceManager.GetString("ea9109b4-3409-4f9e-bac1-1b20d5a7f402", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea912bcf-08f1-4842-81ad-1d09dbc3388b ähnelt.
        /// </summary>
        internal static string ea912bcf_08f1_4842_81ad_1d09dbc3388b {
            get {
                return ResourceManager.GetString("ea912bcf-08f1-4842-81ad-1d09dbc3388b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea969b49-88ed-4fa9-b6f3-83d64addfa78 ähnelt.
        /// </summary>
        internal static string ea969b49_88ed_4fa9_b6f3_83d64addfa78 {
            get {
                return ResourceManager.GetString("ea969b49-88ed-4fa9-b6f3-83d64addfa78", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ea985f24-0837-45fb-8d3a-f33a07d97266 ähnelt.
        /// </summary>
        internal static string ea985f24_0837_45fb_8d3a_f33a07d97266 {
            get {
                return ResourceManager.GetString("ea985f24-0837-45fb-8d3a-f33a07d97266", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eaa34044-a41f-4bc9-813f-9889859bf0de ähnelt.
        /// </summary>
        internal static string eaa34044_a41f_4bc9_813f_9889859bf0de {
            get {
                return ResourceManager.GetString("eaa34044-a41f-4bc9-813f-9889859bf0de", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eaab2b44-334d-47a7-b876-c0c088eaa8e9 ähnelt.
        /// </summary>
        internal static string eaab2b44_334d_47a7_b876_c0c088eaa8e9 {
            get {
                return ResourceManager.GetString("eaab2b44-334d-47a7-b876-c0c088eaa8e9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eab4f125-4752-47a6-bd5b-e6e8d13cfefa ähnelt.
        /// </summary>
        internal static string eab4f125_4752_47a6_bd5b_e6e8d13cfefa {
            get {
                return ResourceManager.GetString("eab4f125-4752-47a6-bd5b-e6e8d13cfefa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eabed0ab-c3fa-4c4f-8531-778e66419966 ähnelt.
        /// </summary>
        internal static string eabed0ab_c3fa_4c4f_8531_778e66419966 {
            get {
                return ResourceManager.GetString("eabed0ab-c3fa-4c4f-8531-778e66419966", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eac57fde-9786-4d9a-be98-8e7fed6deeab ähnelt.
        /// </summary>
        internal static string eac57fde_9786_4d9a_be98_8e7fed6deeab {
            get {
                return ResourceManager.GetString("eac57fde-9786-4d9a-be98-8e7fed6deeab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eac79d44-216f-41fd-8d6b-c15d3e23cda2 ähnelt.
        /// </summary>
        internal static string eac79d44_216f_41fd_8d6b_c15d3e23cda2 {
            get {
                return ResourceManager.GetString("eac79d44-216f-41fd-8d6b-c15d3e23cda2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eaca5ce7-a008-4d7d-936b-f2c42fdbe103 ähnelt.
        /// </summary>
        internal static string eaca5ce7_a008_4d7d_936b_f2c42fdbe103 {
            get {
                return ResourceManager.GetString("eaca5ce7-a008-4d7d-936b-f2c42fdbe103", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eacd617a-bb60-41a3-bf1e-cf8ab3a17684 ähnelt.
        /// </summary>
        internal static string eacd617a_bb60_41a3_bf1e_cf8ab3a17684 {
            get {
                return ResourceManager.GetString("eacd617a-bb60-41a3-bf1e-cf8ab3a17684", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ead079f5-2d03-47d3-9504-afc3762efe9a ähnelt.
        /// </summary>
        internal static string ead079f5_2d03_47d3_9504_afc3762efe9a {
            get {
                return ResourceManager.GetString("ead079f5-2d03-47d3-9504-afc3762efe9a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ead6a91a-9ba6-4d82-a444-5816b4604b2b ähnelt.
        /// </summary>
        internal static string ead6a91a_9ba6_4d82_a444_5816b4604b2b {
            get {
                return ResourceManager.GetString("ead6a91a-9ba6-4d82-a444-5816b4604b2b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ead8a8c1-b2bb-4bab-be99-df04305677af ähnelt.
        /// </summary>
        internal static string ead8a8c1_b2bb_4bab_be99_df04305677af {
            get {
                return ResourceManager.GetString("ead8a8c1-b2bb-4bab-be99-df04305677af", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eae06775-e5b5-4128-9001-c0fa3453f7eb ähnelt.
        /// </summary>
        internal static string eae06775_e5b5_4128_9001_c0fa3453f7eb {
            get {
                return ResourceManager.GetString("eae06775-e5b5-4128-9001-c0fa3453f7eb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eae0e0dd-3d4a-43a7-a226-16d71654975d ähnelt.
        /// </summary>
        internal static string eae0e0dd_3d4a_43a7_a226_16d71654975d {
            get {
                return ResourceManager.GetString("eae0e0dd-3d4a-43a7-a226-16d71654975d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eae14928-990e-4831-ac6f-c6a3cc98d4f3 ähnelt.
        /// </summary>
        internal static string eae14928_990e_4831_ac6f_c6a3cc98d4f3 {
            get {
                return ResourceManager.GetString("eae14928-990e-4831-ac6f-c6a3cc98d4f3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eae3bb94-29af-4e93-8d69-9e30dd2784ef ähnelt.
        /// </summary>
        internal static string eae3bb94_29af_4e93_8d69_9e30dd2784ef {
            get {
                return ResourceManager.GetString("eae3bb94-29af-4e93-8d69-9e30dd2784ef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eafa245b-4aa4-4c40-965d-da15a56b7bcf ähnelt.
        /// </summary>
        internal static string eafa245b_4aa4_4c40_965d_da15a56b7bcf {
            get {
                return ResourceManager.GetString("eafa245b-4aa4-4c40-965d-da15a56b7bcf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eafd6f27-cc22-4773-8723-f861d61108c9 ähnelt.
        /// </summary>
        internal static string eafd6f27_cc22_4773_8723_f861d61108c9 {
            get {
                return ResourceManager.GetString("eafd6f27-cc22-4773-8723-f861d61108c9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb025c07-740a-416d-8750-a55a5831d3f5 ähnelt.
        /// </summary>
        internal static string eb025c07_740a_416d_8750_a55a5831d3f5 {
            get {
                return ResourceManager.GetString("eb025c07-740a-416d-8750-a55a5831d3f5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb05f9be-ae4c-45b9-a5a4-615360194bf2 ähnelt.
        /// </summary>
        internal static string eb05f9be_ae4c_45b9_a5a4_615360194bf2 {
            get {
                return ResourceManager.GetString("eb05f9be-ae4c-45b9-a5a4-615360194bf2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb1d3f33-1cbe-48d5-84ba-ab508c1193ae ähnelt.
        /// </summary>
        internal static string eb1d3f33_1cbe_48d5_84ba_ab508c1193ae {
            get {
                return ResourceManager.GetString("eb1d3f33-1cbe-48d5-84ba-ab508c1193ae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb201fc8-801c-4793-8ba0-5098365e6bd2 ähnelt.
        /// </summary>
        internal static string eb201fc8_801c_4793_8ba0_5098365e6bd2 {
            get {
                return ResourceManager.GetString("eb201fc8-801c-4793-8ba0-5098365e6bd2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb21a1e0-42c3-4fa8-aef5-4a7bd91bcc4e ähnelt.
        /// </summary>
        internal static string eb21a1e0_42c3_4fa8_aef5_4a7bd91bcc4e {
            get {
                return ResourceManager.GetString("eb21a1e0-42c3-4fa8-aef5-4a7bd91bcc4e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb248c03-1463-4c4e-83dd-161eb7dd48c0 ähnelt.
        /// </summary>
        internal static string eb248c03_1463_4c4e_83dd_161eb7dd48c0 {
            get {
                return ResourceManager.GetString("eb248c03-1463-4c4e-83dd-161eb7dd48c0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb25ff57-1a18-4c4c-917d-89a12deee06d ähnelt.
        /// </summary>
        internal static string eb25ff57_1a18_4c4c_917d_89a12deee06d {
            get {
                return ResourceManager.GetString("eb25ff57-1a18-4c4c-917d-89a12deee06d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb26d8a3-e9bd-43d4-b0cd-9d0e2653b49f ähnelt.
        /// </summary>
        internal static string eb26d8a3_e9bd_43d4_b0cd_9d0e2653b49f {
            get {
                return ResourceManager.GetString("eb26d8a3-e9bd-43d4-b0cd-9d0e2653b49f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb2af4b2-273e-4ef4-994d-b9586faa5f9a ähnelt.
        /// </summary>
        internal static string eb2af4b2_273e_4ef4_994d_b9586faa5f9a {
            get {
                return ResourceManager.GetString("eb2af4b2-273e-4ef4-994d-b9586faa5f9a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb3005c0-cf3f-4a00-82e5-255e2999d061 ähnelt.
        /// </summary>
        internal static string eb3005c0_cf3f_4a00_82e5_255e2999d061 {
            get {
                return ResourceManager.GetString("eb3005c0-cf3f-4a00-82e5-255e2999d061", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb319982-890a-4ee3-924c-a4c68c0e9971 ähnelt.
        /// </summary>
        internal static string eb319982_890a_4ee3_924c_a4c68c0e9971 {
            get {
                return ResourceManager.GetString("eb319982-890a-4ee3-924c-a4c68c0e9971", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb365dc8-f70d-4ec3-a736-a5c08abceae6 ähnelt.
        /// </summary>
        internal static string eb365dc8_f70d_4ec3_a736_a5c08abceae6 {
            get {
                return ResourceManager.GetString("eb365dc8-f70d-4ec3-a736-a5c08abceae6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb373ce9-176c-412b-8566-d26c07e46609 ähnelt.
        /// </summary>
        internal static string eb373ce9_176c_412b_8566_d26c07e46609 {
            get {
                return ResourceManager.GetString("eb373ce9-176c-412b-8566-d26c07e46609", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb37ea78-b929-44ac-8d7e-c37da2eef009 ähnelt.
        /// </summary>
        internal static string eb37ea78_b929_44ac_8d7e_c37da2eef009 {
            get {
                return ResourceManager.GetString("eb37ea78-b929-44ac-8d7e-c37da2eef009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb3e5aec-ef94-4547-bc34-67307e1a7274 ähnelt.
        /// </summary>
        internal static string eb3e5aec_ef94_4547_bc34_67307e1a7274 {
            get {
                return ResourceManager.GetString("eb3e5aec-ef94-4547-bc34-67307e1a7274", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb496f17-39de-4911-a004-8d394920e1ca ähnelt.
        /// </summary>
        internal static string eb496f17_39de_4911_a004_8d394920e1ca {
            get {
                return ResourceManager.GetString("eb496f17-39de-4911-a004-8d394920e1ca", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb49b00d-1ce6-4de2-8d0b-7a119d0929d9 ähnelt.
        /// </summary>
        internal static string eb49b00d_1ce6_4de2_8d0b_7a119d0929d9 {
            get {
                return ResourceManager.GetString("eb49b00d-1ce6-4de2-8d0b-7a119d0929d9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb525094-1281-4fb6-ae97-a1aab77dd272 ähnelt.
        /// </summary>
        internal static string eb525094_1281_4fb6_ae97_a1aab77dd272 {
            get {
                return ResourceManager.GetString("eb525094-1281-4fb6-ae97-a1aab77dd272", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb548e2d-8645-4a49-a6c4-82a661f84ed0 ähnelt.
        /// </summary>
        internal static string eb548e2d_8645_4a49_a6c4_82a661f84ed0 {
            get {
                return ResourceManager.GetString("eb548e2d-8645-4a49-a6c4-82a661f84ed0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb5b7ccf-6643-4495-87c9-66787d1ef56e ähnelt.
        /// </summary>
        internal static string eb5b7ccf_6643_4495_87c9_66787d1ef56e {
            get {
                return ResourceManager.GetString("eb5b7ccf-6643-4495-87c9-66787d1ef56e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb5e0a31-4fe0-4ba3-a009-a9ee74ddbda5 ähnelt.
        /// </summary>
        internal static string eb5e0a31_4fe0_4ba3_a009_a9ee74ddbda5 {
            get {
                return ResourceManager.GetString("eb5e0a31-4fe0-4ba3-a009-a9ee74ddbda5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb62c887-43dc-499b-9bd5-1a1b06299924 ähnelt.
        /// </summary>
        internal static string eb62c887_43dc_499b_9bd5_1a1b06299924 {
            get {
                return ResourceManager.GetString("eb62c887-43dc-499b-9bd5-1a1b06299924", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb6cd47b-b545-46eb-8d22-6b3d1a81611b ähnelt.
        /// </summary>
        internal static string eb6cd47b_b545_46eb_8d22_6b3d1a81611b {
            get {
                return ResourceManager.GetString("eb6cd47b-b545-46eb-8d22-6b3d1a81611b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb7b0edb-7ae3-4fb4-8c1e-b708e17bf9a6 ähnelt.
        /// </summary>
        internal static string eb7b0edb_7ae3_4fb4_8c1e_b708e17bf9a6 {
            get {
                return ResourceManager.GetString("eb7b0edb-7ae3-4fb4-8c1e-b708e17bf9a6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb7cb778-ac9d-4b5f-816c-d1e510ed9e79 ähnelt.
        /// </summary>
        internal static string eb7cb778_ac9d_4b5f_816c_d1e510ed9e79 {
            get {
                return ResourceManager.GetString("eb7cb778-ac9d-4b5f-816c-d1e510ed9e79", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb820363-249c-4ac6-ac73-c464d7527aee ähnelt.
        /// </summary>
        internal static string eb820363_249c_4ac6_ac73_c464d7527aee {
            get {
                return ResourceManager.GetString("eb820363-249c-4ac6-ac73-c464d7527aee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb8245ac-3418-4d84-9cd0-98713d1facc5 ähnelt.
        /// </summary>
        internal static string eb8245ac_3418_4d84_9cd0_98713d1facc5 {
            get {
                return ResourceManager.GetString("eb8245ac-3418-4d84-9cd0-98713d1facc5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb83808e-009c-4706-8d29-2dc47a3e5c32 ähnelt.
        /// </summary>
        internal static string eb83808e_009c_4706_8d29_2dc47a3e5c32 {
            get {
                return ResourceManager.GetString("eb83808e-009c-4706-8d29-2dc47a3e5c32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb99cfe8-84b4-415d-9347-faa4c8ff5960 ähnelt.
        /// </summary>
        internal static string eb99cfe8_84b4_415d_9347_faa4c8ff5960 {
            get {
                return ResourceManager.GetString("eb99cfe8-84b4-415d-9347-faa4c8ff5960", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eb9ec03d-e54a-4ab7-a7aa-d1e51c7d627a ähnelt.
        /// </summary>
        internal static string eb9ec03d_e54a_4ab7_a7aa_d1e51c7d627a {
            get {
                return ResourceManager.GetString("eb9ec03d-e54a-4ab7-a7aa-d1e51c7d627a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eba869de-a4ff-4f1c-8f67-b74f39d07bd9 ähnelt.
        /// </summary>
        internal static string eba869de_a4ff_4f1c_8f67_b74f39d07bd9 {
            get {
                return ResourceManager.GetString("eba869de-a4ff-4f1c-8f67-b74f39d07bd9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebb46181-7dd6-4724-8fb6-e5790b9900e3 ähnelt.
        /// </summary>
        internal static string ebb46181_7dd6_4724_8fb6_e5790b9900e3 {
            get {
                return ResourceManager.GetString("ebb46181-7dd6-4724-8fb6-e5790b9900e3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebb5453e-8f05-469b-ab26-e227f93bb711 ähnelt.
        /// </summary>
        internal static string ebb5453e_8f05_469b_ab26_e227f93bb711 {
            get {
                return ResourceManager.GetString("ebb5453e-8f05-469b-ab26-e227f93bb711", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebb8be94-5e70-4905-8847-2cb59476ae25 ähnelt.
        /// </summary>
        internal static string ebb8be94_5e70_4905_8847_2cb59476ae25 {
            get {
                return ResourceManager.GetString("ebb8be94-5e70-4905-8847-2cb59476ae25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebbbeab8-367d-4b13-aef5-0983babedbfd ähnelt.
        /// </summary>
        internal static string ebbbeab8_367d_4b13_aef5_0983babedbfd {
            get {
                return ResourceManager.GetString("ebbbeab8-367d-4b13-aef5-0983babedbfd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebbe184d-6467-4f60-a2bb-d1499a3ac17d ähnelt.
        /// </summary>
        internal static string ebbe184d_6467_4f60_a2bb_d1499a3ac17d {
            get {
                return ResourceManager.GetString("ebbe184d-6467-4f60-a2bb-d1499a3ac17d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebbee326-e423-403a-b9b7-28be160395d2 ähnelt.
        /// </summary>
        internal static string ebbee326_e423_403a_b9b7_28be160395d2 {
            get {
                return ResourceManager.GetString("ebbee326-e423-403a-b9b7-28be160395d2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebc04d0a-38c8-41a6-9b0e-3cc57b7809ee ähnelt.
        /// </summary>
        internal static string ebc04d0a_38c8_41a6_9b0e_3cc57b7809ee {
            get {
                return ResourceManager.GetString("ebc04d0a-38c8-41a6-9b0e-3cc57b7809ee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebc14a20-5915-4ae4-99f6-7680b5c10502 ähnelt.
        /// </summary>
        internal static string ebc14a20_5915_4ae4_99f6_7680b5c10502 {
            get {
                return ResourceManager.GetString("ebc14a20-5915-4ae4-99f6-7680b5c10502", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebd492d4-ecd3-4903-9e47-f3cb2a0f9ae9 ähnelt.
        /// </summary>
        internal static string ebd492d4_ecd3_4903_9e47_f3cb2a0f9ae9 {
            get {
                return ResourceManager.GetString("ebd492d4-ecd3-4903-9e47-f3cb2a0f9ae9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebd63746-b9a1-40e4-a04e-e81eeb73ac1d ähnelt.
        /// </summary>
        internal static string ebd63746_b9a1_40e4_a04e_e81eeb73ac1d {
            get {
                return ResourceManager.GetString("ebd63746-b9a1-40e4-a04e-e81eeb73ac1d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebd8c73d-56c7-47d2-afa5-aa8e0d82d9e1 ähnelt.
        /// </summary>
        internal static string ebd8c73d_56c7_47d2_afa5_aa8e0d82d9e1 {
            get {
                return ResourceManager.GetString("ebd8c73d-56c7-47d2-afa5-aa8e0d82d9e1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebda46ca-7801-4228-9c35-105608c0e6a1 ähnelt.
        /// </summary>
        internal static string ebda46ca_7801_4228_9c35_105608c0e6a1 {
            get {
                return ResourceManager.GetString("ebda46ca-7801-4228-9c35-105608c0e6a1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebe146fc-f8b2-4588-a131-19d51dfdf8ea ähnelt.
        /// </summary>
        internal static string ebe146fc_f8b2_4588_a131_19d51dfdf8ea {
            get {
                return ResourceManager.GetString("ebe146fc-f8b2-4588-a131-19d51dfdf8ea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebe7828d-9c3e-450d-8b69-b81cde80484d ähnelt.
        /// </summary>
        internal static string ebe7828d_9c3e_450d_8b69_b81cde80484d {
            get {
                return ResourceManager.GetString("ebe7828d-9c3e-450d-8b69-b81cde80484d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebfbba15-80e2-4696-a75d-aa11d3d09678 ähnelt.
        /// </summary>
        internal static string ebfbba15_80e2_4696_a75d_aa11d3d09678 {
            get {
                return ResourceManager.GetString("ebfbba15-80e2-4696-a75d-aa11d3d09678", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ebff95de-3024-479f-b235-d5d8e83b990e ähnelt.
        /// </summary>
        internal static string ebff95de_3024_479f_b235_d5d8e83b990e {
            get {
                return ResourceManager.GetString("ebff95de-3024-479f-b235-d5d8e83b990e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec0a4027-2f21-49a2-a38c-bc5d9ed2c1c6 ähnelt.
        /// </summary>
        internal static string ec0a4027_2f21_49a2_a38c_bc5d9ed2c1c6 {
            get {
                return ResourceManager.GetString("ec0a4027-2f21-49a2-a38c-bc5d9ed2c1c6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec1309c3-34a3-4eaf-bf48-f049a11ba886 ähnelt.
        /// </summary>
        internal static string ec1309c3_34a3_4eaf_bf48_f049a11ba886 {
            get {
                return ResourceManager.GetString("ec1309c3-34a3-4eaf-bf48-f049a11ba886", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec22d134-d75f-41e7-b55c-3daf5b83329e ähnelt.
        /// </summary>
        internal static string ec22d134_d75f_41e7_b55c_3daf5b83329e {
            get {
                return ResourceManager.GetString("ec22d134-d75f-41e7-b55c-3daf5b83329e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec239ba9-302f-4a93-8df0-166ce81249c8 ähnelt.
        /// </summary>
        internal static string ec239ba9_302f_4a93_8df0_166ce81249c8 {
            get {
                return ResourceManager.GetString("ec239ba9-302f-4a93-8df0-166ce81249c8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec279629-8e46-4f30-aaa9-dbdc54ca7724 ähnelt.
        /// </summary>
        internal static string ec279629_8e46_4f30_aaa9_dbdc54ca7724 {
            get {
                return ResourceManager.GetString("ec279629-8e46-4f30-aaa9-dbdc54ca7724", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec308099-7d55-4698-a033-9641a24807e0 ähnelt.
        /// </summary>
        internal static string ec308099_7d55_4698_a033_9641a24807e0 {
            get {
                return ResourceManager.GetString("ec308099-7d55-4698-a033-9641a24807e0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec34f2b9-b308-41e9-b363-e9632392e2e4 ähnelt.
        /// </summary>
        internal static string ec34f2b9_b308_41e9_b363_e9632392e2e4 {
            get {
                return ResourceManager.GetString("ec34f2b9-b308-41e9-b363-e9632392e2e4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec3c6828-f77a-454d-9717-95c315213ce3 ähnelt.
        /// </summary>
        internal static string ec3c6828_f77a_454d_9717_95c315213ce3 {
            get {
                return ResourceManager.GetString("ec3c6828-f77a-454d-9717-95c315213ce3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec3dc6ad-730b-43c7-99fc-34e868527739 ähnelt.
        /// </summary>
        internal static string ec3dc6ad_730b_43c7_99fc_34e868527739 {
            get {
                return ResourceManager.GetString("ec3dc6ad-730b-43c7-99fc-34e868527739", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec3e92e8-443c-470a-9b1b-c626b16796fd ähnelt.
        /// </summary>
        internal static string ec3e92e8_443c_470a_9b1b_c626b16796fd {
            get {
                return ResourceManager.GetString("ec3e92e8-443c-470a-9b1b-c626b16796fd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec441944-74b4-4587-a659-44d89d032f63 ähnelt.
        /// </summary>
        internal static string ec441944_74b4_4587_a659_44d89d032f63 {
            get {
                return ResourceManager.GetString("ec441944-74b4-4587-a659-44d89d032f63", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec487d89-9b16-4033-9ef4-21000846469e ähnelt.
        /// </summary>
        internal static string ec487d89_9b16_4033_9ef4_21000846469e {
            get {
                return ResourceManager.GetString("ec487d89-9b16-4033-9ef4-21000846469e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec4a2210-b2f7-40f6-95ad-b516be299572 ähnelt.
        /// </summary>
        internal static string ec4a2210_b2f7_40f6_95ad_b516be299572 {
            get {
                return ResourceManager.GetString("ec4a2210-b2f7-40f6-95ad-b516be299572", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec53aeca-5542-4677-add0-8a1b9003aaf9 ähnelt.
        /// </summary>
        internal static string ec53aeca_5542_4677_add0_8a1b9003aaf9 {
            get {
                return ResourceManager.GetString("ec53aeca-5542-4677-add0-8a1b9003aaf9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec568ce2-29aa-4c74-987a-cfa7a91a489d ähnelt.
        /// </summary>
        internal static string ec568ce2_29aa_4c74_987a_cfa7a91a489d {
            get {
                return ResourceManager.GetString("ec568ce2-29aa-4c74-987a-cfa7a91a489d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec57ee21-51bc-4196-ac1e-440b0cfd16fe ähnelt.
        /// </summary>
        internal static string ec57ee21_51bc_4196_ac1e_440b0cfd16fe {
            get {
                return ResourceManager.GetString("ec57ee21-51bc-4196-ac1e-440b0cfd16fe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec59359e-3af2-4836-9d3d-58e65dc6e139 ähnelt.
        /// </summary>
        internal static string ec59359e_3af2_4836_9d3d_58e65dc6e139 {
            get {
                return ResourceManager.GetString("ec59359e-3af2-4836-9d3d-58e65dc6e139", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec5b2455-106a-4db1-8dd5-d2d6b7fce183 ähnelt.
        /// </summary>
        internal static string ec5b2455_106a_4db1_8dd5_d2d6b7fce183 {
            get {
                return ResourceManager.GetString("ec5b2455-106a-4db1-8dd5-d2d6b7fce183", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec66ceeb-4b23-4429-8983-67e2d6e5e322 ähnelt.
        /// </summary>
        internal static string ec66ceeb_4b23_4429_8983_67e2d6e5e322 {
            get {
                return ResourceManager.GetString("ec66ceeb-4b23-4429-8983-67e2d6e5e322", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec6caba1-0823-4fbd-bdcc-8f6066950531 ähnelt.
        /// </summary>
        internal static string ec6caba1_0823_4fbd_bdcc_8f6066950531 {
            get {
                return ResourceManager.GetString("ec6caba1-0823-4fbd-bdcc-8f6066950531", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec72d21b-77e7-4362-b04f-c7f30f31dc4f ähnelt.
        /// </summary>
        internal static string ec72d21b_77e7_4362_b04f_c7f30f31dc4f {
            get {
                return ResourceManager.GetString("ec72d21b-77e7-4362-b04f-c7f30f31dc4f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec7b1cb4-fad5-4eaa-b672-989b6c571d75 ähnelt.
        /// </summary>
        internal static string ec7b1cb4_fad5_4eaa_b672_989b6c571d75 {
            get {
                return ResourceManager.GetString("ec7b1cb4-fad5-4eaa-b672-989b6c571d75", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec7d4673-68de-4918-9748-5cb4ba48d52f ähnelt.
        /// </summary>
        internal static string ec7d4673_68de_4918_9748_5cb4ba48d52f {
            get {
                return ResourceManager.GetString("ec7d4673-68de-4918-9748-5cb4ba48d52f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec896567-a2b9-477f-b9dc-317689b8b5d7 ähnelt.
        /// </summary>
        internal static string ec896567_a2b9_477f_b9dc_317689b8b5d7 {
            get {
                return ResourceManager.GetString("ec896567-a2b9-477f-b9dc-317689b8b5d7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec8b3e1b-3587-4fa8-a1b5-18cc9e4c8c87 ähnelt.
        /// </summary>
        internal static string ec8b3e1b_3587_4fa8_a1b5_18cc9e4c8c87 {
            get {
                return ResourceManager.GetString("ec8b3e1b-3587-4fa8-a1b5-18cc9e4c8c87", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ec8f228c-dd06-478e-8330-db3b7a41a604 ähnelt.
        /// </summary>
        internal static string ec8f228c_dd06_478e_8330_db3b7a41a604 {
            get {
                return ResourceManager.GetString("ec8f228c-dd06-478e-8330-db3b7a41a604", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eca0b0d6-8b71-4396-b922-68cb49cd5ab0 ähnelt.
        /// </summary>
        internal static string eca0b0d6_8b71_4396_b922_68cb49cd5ab0 {
            get {
                return ResourceManager.GetString("eca0b0d6-8b71-4396-b922-68cb49cd5ab0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eca57db3-11df-402e-831f-7af1304ba14a ähnelt.
        /// </summary>
        internal static string eca57db3_11df_402e_831f_7af1304ba14a {
            get {
                return ResourceManager.GetString("eca57db3-11df-402e-831f-7af1304ba14a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eca846e7-7d7f-42f5-bd6f-963e74a2e1bb ähnelt.
        /// </summary>
        internal static string eca846e7_7d7f_42f5_bd6f_963e74a2e1bb {
            get {
                return ResourceManager.GetString("eca846e7-7d7f-42f5-bd6f-963e74a2e1bb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecaa74dd-42bc-479d-ba8a-c4eee7b63d85 ähnelt.
        /// </summary>
        internal static string ecaa74dd_42bc_479d_ba8a_c4eee7b63d85 {
            get {
                return ResourceManager.GetString("ecaa74dd-42bc-479d-ba8a-c4eee7b63d85", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecb21409-2f8d-4738-977b-bbffb1dffde9 ähnelt.
        /// </summary>
        internal static string ecb21409_2f8d_4738_977b_bbffb1dffde9 {
            get {
                return ResourceManager.GetString("ecb21409-2f8d-4738-977b-bbffb1dffde9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecb758f9-6a23-4ee6-a020-ce46755ae69b ähnelt.
        /// </summary>
        internal static string ecb758f9_6a23_4ee6_a020_ce46755ae69b {
            get {
                return ResourceManager.GetString("ecb758f9-6a23-4ee6-a020-ce46755ae69b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecb85269-a5a6-4090-acfa-984039bf413e ähnelt.
        /// </summary>
        internal static string ecb85269_a5a6_4090_acfa_984039bf413e {
            get {
                return ResourceManager.GetString("ecb85269-a5a6-4090-acfa-984039bf413e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecb961e6-47b2-4e7c-ab41-c56a961588dd ähnelt.
        /// </summary>
        internal static string ecb961e6_47b2_4e7c_ab41_c56a961588dd {
            get {
                return ResourceManager.GetString("ecb961e6-47b2-4e7c-ab41-c56a961588dd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecbec15f-7565-4450-bdb9-7311c7ad3a02 ähnelt.
        /// </summary>
        internal static string ecbec15f_7565_4450_bdb9_7311c7ad3a02 {
            get {
                return ResourceManager.GetString("ecbec15f-7565-4450-bdb9-7311c7ad3a02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecc9437a-8ddc-4cc5-adb5-519c7da19c88 ähnelt.
        /// </summary>
        internal static string ecc9437a_8ddc_4cc5_adb5_519c7da19c88 {
            get {
                return ResourceManager.GetString("ecc9437a-8ddc-4cc5-adb5-519c7da19c88", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecc9c8fd-7204-4735-b17b-141401391309 ähnelt.
        /// </summary>
        internal static string ecc9c8fd_7204_4735_b17b_141401391309 {
            get {
                return ResourceManager.GetString("ecc9c8fd-7204-4735-b17b-141401391309", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die eccc85f5-9413-4fd3-918e-a275d2e39b1f ähnelt.
        /// </summary>
        internal static string eccc85f5_9413_4fd3_918e_a275d2e39b1f {
            get {
                return ResourceManager.GetString("eccc85f5-9413-4fd3-918e-a275d2e39b1f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecd66e8e-3b24-44c3-a1d2-6623f583953f ähnelt.
        /// </summary>
        internal static string ecd66e8e_3b24_44c3_a1d2_6623f583953f {
            get {
                return ResourceManager.GetString("ecd66e8e-3b24-44c3-a1d2-6623f583953f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecdd4e02-20bd-49f3-ba16-a40477612aad ähnelt.
        /// </summary>
        internal static string ecdd4e02_20bd_49f3_ba16_a40477612aad {
            get {
                return ResourceManager.GetString("ecdd4e02-20bd-49f3-ba16-a40477612aad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecde4005-028e-4d6a-9ffc-5bcd90e35387 ähnelt.
        /// </summary>
        internal static string ecde4005_028e_4d6a_9ffc_5bcd90e35387 {
            get {
                return ResourceManager.GetString("ecde4005-028e-4d6a-9ffc-5bcd90e35387", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecde4ad5-4364-49f2-a067-d4f23839a46b ähnelt.
        /// </summary>
        internal static string ecde4ad5_4364_49f2_a067_d4f23839a46b {
            get {
                return ResourceManager.GetString("ecde4ad5-4364-49f2-a067-d4f23839a46b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ece92dc9-3f16-4210-a668-1f3b428d8576 ähnelt.
        /// </summary>
        internal static string ece92dc9_3f16_4210_a668_1f3b428d8576 {
            get {
                return ResourceManager.GetString("ece92dc9-3f16-4210-a668-1f3b428d8576", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecebcab3-d99f-4c7b-b26f-d7665210ab47 ähnelt.
        /// </summary>
        internal static string ecebcab3_d99f_4c7b_b26f_d7665210ab47 {
            get {
                return ResourceManager.GetString("ecebcab3-d99f-4c7b-b26f-d7665210ab47", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecefa2c8-0665-44dc-850c-fc6c620437ce ähnelt.
        /// </summary>
        internal static string ecefa2c8_0665_44dc_850c_fc6c620437ce {
            get {
                return ResourceManager.GetString("ecefa2c8-0665-44dc-850c-fc6c620437ce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ecfa5d07-3e98-4103-8eb3-32536d60d7d5 ähnelt.
        /// </summary>
        internal static string ecfa5d07_3e98_4103_8eb3_32536d60d7d5 {
            get {
                return ResourceManager.GetString("ecfa5d07-3e98-4103-8eb3-32536d60d7d5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed02be66-5479-4b64-a927-3bc59754d549 ähnelt.
        /// </summary>
        internal static string ed02be66_5479_4b64_a927_3bc59754d549 {
            get {
                return ResourceManager.GetString("ed02be66-5479-4b64-a927-3bc59754d549", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed0c83bb-19c7-4e0f-87f4-c68caed556e1 ähnelt.
        /// </summary>
        internal static string ed0c83bb_19c7_4e0f_87f4_c68caed556e1 {
            get {
                return ResourceManager.GetString("ed0c83bb-19c7-4e0f-87f4-c68caed556e1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed1c4785-a35e-4055-b310-254af39ad64b ähnelt.
        /// </summary>
        internal static string ed1c4785_a35e_4055_b310_254af39ad64b {
            get {
                return ResourceManager.GetString("ed1c4785-a35e-4055-b310-254af39ad64b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed2800f6-b124-4e5c-bb62-a5b575424a0b ähnelt.
        /// </summary>
        internal static string ed2800f6_b124_4e5c_bb62_a5b575424a0b {
            get {
                return ResourceManager.GetString("ed2800f6-b124-4e5c-bb62-a5b575424a0b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed391c83-f351-44e9-b89f-10aba3d187be ähnelt.
        /// </summary>
        internal static string ed391c83_f351_44e9_b89f_10aba3d187be {
            get {
                return ResourceManager.GetString("ed391c83-f351-44e9-b89f-10aba3d187be", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed3a8391-0526-467f-8acd-faf977329f2b ähnelt.
        /// </summary>
        internal static string ed3a8391_0526_467f_8acd_faf977329f2b {
            get {
                return ResourceManager.GetString("ed3a8391-0526-467f-8acd-faf977329f2b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed3ab678-ccec-46da-a42d-5cfc2644a4b0 ähnelt.
        /// </summary>
        internal static string ed3ab678_ccec_46da_a42d_5cfc2644a4b0 {
            get {
                return ResourceManager.GetString("ed3ab678-ccec-46da-a42d-5cfc2644a4b0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed438e76-45e9-485b-ad2b-ef6982dda2bb ähnelt.
        /// </summary>
        internal static string ed438e76_45e9_485b_ad2b_ef6982dda2bb {
            get {
                return ResourceManager.GetString("ed438e76-45e9-485b-ad2b-ef6982dda2bb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed4f5aa9-a9cb-4c46-ab69-1eb006abc0f6 ähnelt.
        /// </summary>
        internal static string ed4f5aa9_a9cb_4c46_ab69_1eb006abc0f6 {
            get {
                return ResourceManager.GetString("ed4f5aa9-a9cb-4c46-ab69-1eb006abc0f6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed536d1a-f859-4017-b0c8-5bd5332417a9 ähnelt.
        /// </summary>
        internal static string ed536d1a_f859_4017_b0c8_5bd5332417a9 {
            get {
                return ResourceManager.GetString("ed536d1a-f859-4017-b0c8-5bd5332417a9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed556b2f-dff9-4b72-a8b8-a4308e0e167c ähnelt.
        /// </summary>
        internal static string ed556b2f_dff9_4b72_a8b8_a4308e0e167c {
            get {
                return ResourceManager.GetString("ed556b2f-dff9-4b72-a8b8-a4308e0e167c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ed56c29f-a22f-4040-ab34-b2f087c9ac43 ähnelt.
        /// </summary>
        internal static string ed56c29f_a22f_4040_ab34_b2f087c9ac43 {
            get {
                return ResourceManager.GetString("ed56c29f-a22f-4040-ab34-b2f087c9ac43", resourceCulture);
            }
        }
    }
}
