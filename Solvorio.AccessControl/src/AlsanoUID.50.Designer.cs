namespace Solvorio.AccessControl
{
    internal partial class AlsanoUID
    {
        internal static string c02b53d7_7073_4237_a82e_844994d54735 { get => ResourceManager.GetString("c02b53d7-7073-4237-a82e-844994d54735", resourceCulture); }

        internal static string c030a253_0cbc_4212_a450_cc7de8052e27 { get => ResourceManager.GetString("c030a253-0cbc-4212-a450-cc7de8052e27", resourceCulture); }

        internal static string c0360f8e_4963_42ab_ae8f_66c4d79fdc16 { get => ResourceManager.GetString("c0360f8e-4963-42ab-ae8f-66c4d79fdc16", resourceCulture); }

        internal static string c04ed9ee_e6b9_4f76_8b4a_146a7b8d20d0 { get => ResourceManager.GetString("c04ed9ee-e6b9-4f76-8b4a-146a7b8d20d0", resourceCulture); }

        internal static string c0514e2e_22b6_4e45_90cf_0bbe5c4bda96 { get => ResourceManager.GetString("c0514e2e-22b6-4e45-90cf-0bbe5c4bda96", resourceCulture); }

        internal static string c05bc6cf_2243_4851_a359_f4ed6f6f22ab { get => ResourceManager.GetString("c05bc6cf-2243-4851-a359-f4ed6f6f22ab", resourceCulture); }

        internal static string c06693b7_fd23_4fda_ac33_4504d91d7f34 { get => ResourceManager.GetString("c06693b7-fd23-4fda-ac33-4504d91d7f34", resourceCulture); }

        internal static string c066ebc5_eab4_4423_bbfe_3ca31397dee8 { get => ResourceManager.GetString("c066ebc5-eab4-4423-bbfe-3ca31397dee8", resourceCulture); }

        internal static string c077c990_cda1_4560_8967_86be8831d9a5 { get => ResourceManager.GetString("c077c990-cda1-4560-8967-86be8831d9a5", resourceCulture); }

        internal static string c0785955_9e8b_4469_bcab_4327e6ea0276 { get => ResourceManager.GetString("c0785955-9e8b-4469-bcab-4327e6ea0276", resourceCulture); }

        internal static string c079f47c_2fc2_4dff_8b2b_26626d3ee6ca { get => ResourceManager.GetString("c079f47c-2fc2-4dff-8b2b-26626d3ee6ca", resourceCulture); }

        internal static string c07bb63a_0f75_4d7e_b15c_9b2e3c6f8d40 { get => ResourceManager.GetString("c07bb63a-0f75-4d7e-b15c-9b2e3c6f8d40", resourceCulture); }

        internal static string c08f34dd_6cc5_4981_aba8_3d59d65eb219 { get => ResourceManager.GetString("c08f34dd-6cc5-4981-aba8-3d59d65eb219", resourceCulture); }

        internal static string c0925b61_1163_4769_8902_635bcc8dc4f1 { get => ResourceManager.GetString("c0925b61-1163-4769-8902-635bcc8dc4f1", resourceCulture); }

        internal static string c0946f7e_d0eb_4a9f_8809_08f9b6e90af8 { get => ResourceManager.GetString("c0946f7e-d0eb-4a9f-8809-08f9b6e90af8", resourceCulture); }

        internal static string c0960940_198d_4f82_a874_f7eaae42c257 { get => ResourceManager.GetString("c0960940-198d-4f82-a874-f7eaae42c257", resourceCulture); }

        internal static string c09a8e7a_18d1_4d99_a890_5d995a398bd1 { get => ResourceManager.GetString("c09a8e7a-18d1-4d99-a890-5d995a398bd1", resourceCulture); }

        internal static string c0a1ad07_c2c0_4a08_9921_3850207aba1a { get => ResourceManager.GetString("c0a1ad07-c2c0-4a08-9921-3850207aba1a", resourceCulture); }

        internal static string c0a2a9ea_98d8_40d7_93e7_787204c36ac0 { get => ResourceManager.GetString("c0a2a9ea-98d8-40d7-93e7-787204c36ac0", resourceCulture); }

        internal static string c0a46383_a00b_4d64_8b2e_5d1bdf9c9a6b { get => ResourceManager.GetString("c0a46383-a00b-4d64-8b2e-5d1bdf9c9a6b", resourceCulture); }

        internal static string c0a96853_269a_4863_b1ad_cd962a70700e { get => ResourceManager.GetString("c0a96853-269a-4863-b1ad-cd962a70700e", resourceCulture); }

        internal static string c0ab72ae_650c_4922_9188_8daf9bf60f63 { get => ResourceManager.GetString("c0ab72ae-650c-4922-9188-8daf9bf60f63", resourceCulture); }

        internal static string c0af314e_f2f8_4c8e_bba1_5e480f73727d { get => ResourceManager.GetString("c0af314e-f2f8-4c8e-bba1-5e480f73727d", resourceCulture); }

        internal static string c0b2612f_83ba_4a50_ad13_bda339a42ea6 { get => ResourceManager.GetString("c0b2612f-83ba-4a50-ad13-bda339a42ea6", resourceCulture); }

        internal static string c0b6d330_fce3_49fb_b57c_abcd294eedcf { get => ResourceManager.GetString("c0b6d330-fce3-49fb-b57c-abcd294eedcf", resourceCulture); }

        internal static string c0b72a7e_c700_4280_9b81_0cae77f4da5e { get => ResourceManager.GetString("c0b72a7e-c700-4280-9b81-0cae77f4da5e", resourceCulture); }

        internal static string c0c0ddf9_8dc5_4575_8b1d_e50424dbe18f { get => ResourceManager.GetString("c0c0ddf9-8dc5-4575-8b1d-e50424dbe18f", resourceCulture); }

        internal static string c0c73092_8346_42ba_81b5_6c05f0dcfa3a { get => ResourceManager.GetString("c0c73092-8346-42ba-81b5-6c05f0dcfa3a", resourceCulture); }

        internal static string c0ccd5cd_e0b7_4d67_af42_93eeacc6854e { get => ResourceManager.GetString("c0ccd5cd-e0b7-4d67-af42-93eeacc6854e", resourceCulture); }

        internal static string c0d1eb0c_4fb7_4cc4_be08_20cc2829d56f { get => ResourceManager.GetString("c0d1eb0c-4fb7-4cc4-be08-20cc2829d56f", resourceCulture); }

        internal static string c0d1f67f_9811_478a_a86e_3e21ce296ad2 { get => ResourceManager.GetString("c0d1f67f-9811-478a-a86e-3e21ce296ad2", resourceCulture); }

        internal static string c0d720d7_469c_4db5_b7a6_610e87df8d57 { get => ResourceManager.GetString("c0d720d7-469c-4db5-b7a6-610e87df8d57", resourceCulture); }

        internal static string c0e044f9_30e1_4ab3_816a_4c9c19f1470d { get => ResourceManager.GetString("c0e044f9-30e1-4ab3-816a-4c9c19f1470d", resourceCulture); }

        internal static string c0e56b36_7743_4dd9_a0b0_30cc686c638c { get => ResourceManager.GetString("c0e56b36-7743-4dd9-a0b0-30cc686c638c", resourceCulture); }

        internal static string c0e89427_76d4_4f50_a064_5c57f652f1bd { get => ResourceManager.GetString("c0e89427-76d4-4f50-a064-5c57f652f1bd", resourceCulture); }

        internal static string c0e98bb1_022e_4f07_864b_eb2677860bda { get => ResourceManager.GetString("c0e98bb1-022e-4f07-864b-eb2677860bda", resourceCulture); }

        internal static string c0f822d2_3a79_482a_8e85_1be3d8773689 { get => ResourceManager.GetString("c0f822d2-3a79-482a-8e85-1be3d8773689", resourceCulture); }

        internal static string c0f9efd0_a47c_40db_9eee_ae9f1edacf75 { get => ResourceManager.GetString("c0f9efd0-a47c-40db-9eee-ae9f1edacf75", resourceCulture); }

        internal static string c0ffa4ed_d450_4e83_84e0_2474115023d0 { get => ResourceManager.GetString("c0ffa4ed-d450-4e83-84e0-2474115023d0", resourceCulture); }

        internal static string c102af4e_ad9a_493e_b856_5a987c089b5b { get => ResourceManager.GetString("c102af4e-ad9a-493e-b856-5a987c089b5b", resourceCulture); }

        internal static string c103f202_3b68_4322_ae2b_9b1208ad2406 { get => ResourceManager.GetString("c103f202-3b68-4322-ae2b-9b1208ad2406", resourceCulture); }

        internal static string c10ca11f_7be2_49d5_a862_89bab9b43315 { get => ResourceManager.GetString("c10ca11f-7be2-49d5-a862-89bab9b43315", resourceCulture); }

        internal static string c116e56b_4a6a_4a0b_bbd6_be3420b57575 { get => ResourceManager.GetString("c116e56b-4a6a-4a0b-bbd6-be3420b57575", resourceCulture); }

        internal static string c1181f4c_5385_490b_b607_82692ad0d07a { get => ResourceManager.GetString("c1181f4c-5385-490b-b607-82692ad0d07a", resourceCulture); }

        internal static string c11aaf7d_d695_40a3_a765_d694d05323f6 { get => ResourceManager.GetString("c11aaf7d-d695-40a3-a765-d694d05323f6", resourceCulture); }

        internal static string c11ec3c2_cb3a_4700_8cb2_0b4d598e298d { get => ResourceManager.GetString("c11ec3c2-cb3a-4700-8cb2-0b4d598e298d", resourceCulture); }

        internal static string c1218f96_cf48_492e_8c33_212e0996bf1f { get => ResourceManager.GetString("c1218f96-cf48-492e-8c33-212e0996bf1f", resourceCulture); }

        internal static string c1224043_8602_4f8d_b3e2_a9df85ebd3ac { get => ResourceManager.GetString("c1224043-8602-4f8d-b3e2-a9df85ebd3ac", resourceCulture); }

        internal static string c1283e94_1058_4e3a_abd2_9eee8c594677 { get => ResourceManager.GetString("c1283e94-1058-4e3a-abd2-9eee8c594677", resourceCulture); }

        internal static string c12aeaca_5b4a_4e68_a569_c02b1d53b0de { get => ResourceManager.GetString("c12aeaca-5b4a-4e68-a569-c02b1d53b0de", resourceCulture); }

        internal static string c12f0dcf_5ed0_45d3_a98f_85e753854db7 { get => ResourceManager.GetString("c12f0dcf-5ed0-45d3-a98f-85e753854db7", resourceCulture); }

        internal static string c1358572_bf8a_4de0_81d4_b1c8c5b17d8e { get => ResourceManager.GetString("c1358572-bf8a-4de0-81d4-b1c8c5b17d8e", resourceCulture); }

        internal static string c135e955_be0f_4892_81a2_ed781b19e2dd { get => ResourceManager.GetString("c135e955-be0f-4892-81a2-ed781b19e2dd", resourceCulture); }

        internal static string c13797a0_9e5c_4f75_a33e_a15c3e4264c4 { get => ResourceManager.GetString("c13797a0-9e5c-4f75-a33e-a15c3e4264c4", resourceCulture); }

        internal static string c13a027e_5b2f_48a3_9c43_b0b06df244e5 { get => ResourceManager.GetString("c13a027e-5b2f-48a3-9c43-b0b06df244e5", resourceCulture); }

        internal static string c142592d_a1bd_413e_8fc8_9bbaee09f3b8 { get => ResourceManager.GetString("c142592d-a1bd-413e-8fc8-9bbaee09f3b8", resourceCulture); }

        internal static string c1470c2f_45de_48ad_a601_f33f9efe31dc { get => ResourceManager.GetString("c1470c2f-45de-48ad-a601-f33f9efe31dc", resourceCulture); }

        internal static string c14b6110_d4af_4276_a395_4b076ee9428d { get => ResourceManager.GetString("c14b6110-d4af-4276-a395-4b076ee9428d", resourceCulture); }

        internal static string c15275ee_860b_4434_8b74_016313f8ae36 { get => ResourceManager.GetString("c15275ee-860b-4434-8b74-016313f8ae36", resourceCulture); }

        internal static string c1536c4d_c511_49fd_9d7a_5148eb6ca20b { get => ResourceManager.GetString("c1536c4d-c511-49fd-9d7a-5148eb6ca20b", resourceCulture); }

        internal static string c155a5e0_193b_46d2_856d_2e60c892b32c { get => ResourceManager.GetString("c155a5e0-193b-46d2-856d-2e60c892b32c", resourceCulture); }

        internal static string c1580cc4_1592_408a_a53f_176b1c953b2e { get => ResourceManager.GetString("c1580cc4-1592-408a-a53f-176b1c953b2e", resourceCulture); }

        internal static string c16228e9_093b_4540_9289_01998dc27259 { get => ResourceManager.GetString("c16228e9-093b-4540-9289-01998dc27259", resourceCulture); }

        internal static string c1665ba0_c6f7_41fb_8669_91c4119c3d53 { get => ResourceManager.GetString("c1665ba0-c6f7-41fb-8669-91c4119c3d53", resourceCulture); }

        internal static string c166fb51_cd1c_4c0c_b8c9_182c0fdedacb { get => ResourceManager.GetString("c166fb51-cd1c-4c0c-b8c9-182c0fdedacb", resourceCulture); }

        internal static string c16b1eaa_2685_4a51_8caa_fc13f9fe0847 { get => ResourceManager.GetString("c16b1eaa-2685-4a51-8caa-fc13f9fe0847", resourceCulture); }

        internal static string c16f3d75_1c42_4f13_b828_29b6efc24408 { get => ResourceManager.GetString("c16f3d75-1c42-4f13-b828-29b6efc24408", resourceCulture); }

        internal static string c16f47fa_2d2c_4b23_b324_1a6e4cf20616 { get => ResourceManager.GetString("c16f47fa-2d2c-4b23-b324-1a6e4cf20616", resourceCulture); }

        internal static string c16fd0ee_b226_4d39_9657_c7f9f2cc4918 { get => ResourceManager.GetString("c16fd0ee-b226-4d39-9657-c7f9f2cc4918", resourceCulture); }

        internal static string c171a5b0_26b3_4e03_8c88_9373541a250f { get => ResourceManager.GetString("c171a5b0-26b3-4e03-8c88-9373541a250f", resourceCulture); }

        internal static string c1724caa_837a_432f_aaec_26bff0843cc2 { get => ResourceManager.GetString("c1724caa-837a-432f-aaec-26bff0843cc2", resourceCulture); }

        internal static string c18071df_d555_499d_be90_0f80edc0b39a { get => ResourceManager.GetString("c18071df-d555-499d-be90-0f80edc0b39a", resourceCulture); }

        internal static string c1811261_fedd_4734_bea2_7ac9e8cd2792 { get => ResourceManager.GetString("c1811261-fedd-4734-bea2-7ac9e8cd2792", resourceCulture); }

        internal static string c186e9fd_0524_4494_97b9_2a5b81e6ce31 { get => ResourceManager.GetString("c186e9fd-0524-4494-97b9-2a5b81e6ce31", resourceCulture); }

        internal static string c1935244_509d_42f1_a633_70fdcc1f804e { get => ResourceManager.GetString("c1935244-509d-42f1-a633-70fdcc1f804e", resourceCulture); }

        internal static string c19e24a2_8175_416a_b660_cda45b1a46ce { get => ResourceManager.GetString("c19e24a2-8175-416a-b660-cda45b1a46ce", resourceCulture); }

        internal static string c1ab4b8c_d971_45ff_b495_c25754a46b0d { get => ResourceManager.GetString("c1ab4b8c-d971-45ff-b495-c25754a46b0d", resourceCulture); }

        internal static string c1ab62ae_bd43_42e7_8ff6_a29fc60dd173 { get => ResourceManager.GetString("c1ab62ae-bd43-42e7-8ff6-a29fc60dd173", resourceCulture); }

        internal static string c1ae9f6a_b586_400d_8465_5741644c25d1 { get => ResourceManager.GetString("c1ae9f6a-b586-400d-8465-5741644c25d1", resourceCulture); }

        internal static string c1b02c79_439e_40a5_82e4_a5609a1c576a { get => ResourceManager.GetString("c1b02c79-439e-40a5-82e4-a5609a1c576a", resourceCulture); }

        internal static string c1b4b736_f02b_4c4a_b165_eb602d4615ac { get => ResourceManager.GetString("c1b4b736-f02b-4c4a-b165-eb602d4615ac", resourceCulture); }

        internal static string c1b776f3_4bd5_45a4_a54b_c3904f403881 { get => ResourceManager.GetString("c1b776f3-4bd5-45a4-a54b-c3904f403881", resourceCulture); }

        internal static string c1bc8c9e_8806_4e5f_a4d9_d9f1abbef7cc { get => ResourceManager.GetString("c1bc8c9e-8806-4e5f-a4d9-d9f1abbef7cc", resourceCulture); }

        internal static string c1c1b303_2158_4d78_b629_f63e097b5b90 { get => ResourceManager.GetString("c1c1b303-2158-4d78-b629-f63e097b5b90", resourceCulture); }

        internal static string c1c65af0_d163_47b2_9a77_435489b1e71d { get => ResourceManager.GetString("c1c65af0-d163-47b2-9a77-435489b1e71d", resourceCulture); }

        internal static string c1c83657_55a2_4d72_969f_01dcb297da86 { get => ResourceManager.GetString("c1c83657-55a2-4d72-969f-01dcb297da86", resourceCulture); }

        internal static string c1cb3770_af72_46e8_93b1_e819e4cf9f3e { get => ResourceManager.GetString("c1cb3770-af72-46e8-93b1-e819e4cf9f3e", resourceCulture); }

        internal static string c1ce0b10_261c_41e8_a896_e20edd34b7f5 { get => ResourceManager.GetString("c1ce0b10-261c-41e8-a896-e20edd34b7f5", resourceCulture); }

        internal static string c1d02747_89de_49db_b007_9c3ca398b0ea { get => ResourceManager.GetString("c1d02747-89de-49db-b007-9c3ca398b0ea", resourceCulture); }

        internal static string c1d1afbc_9ee2_4687_a9aa_f5271430a6d0 { get => ResourceManager.GetString("c1d1afbc-9ee2-4687-a9aa-f5271430a6d0", resourceCulture); }

        internal static string c1d2ee80_bb0e_401c_abd3_101dd8825526 { get => ResourceManager.GetString("c1d2ee80-bb0e-401c-abd3-101dd8825526", resourceCulture); }

        internal static string c1d40531_73aa_40be_abb0_e1e471e5b393 { get => ResourceManager.GetString("c1d40531-73aa-40be-abb0-e1e471e5b393", resourceCulture); }

        internal static string c1ddb281_c5a9_4dfd_9ba0_6bf995803689 { get => ResourceManager.GetString("c1ddb281-c5a9-4dfd-9ba0-6bf995803689", resourceCulture); }

        internal static string c1f030f3_53d1_4f92_b86c_61ba734d8ea2 { get => ResourceManager.GetString("c1f030f3-53d1-4f92-b86c-61ba734d8ea2", resourceCulture); }

        internal static string c20b7233_9dc7_4772_90c7_c548e333832e { get => ResourceManager.GetString("c20b7233-9dc7-4772-90c7-c548e333832e", resourceCulture); }

        internal static string c20db864_b454_46ab_acf0_e1a36e4ced61 { get => ResourceManager.GetString("c20db864-b454-46ab-acf0-e1a36e4ced61", resourceCulture); }

        internal static string c213059c_d76d_4ed5_b4fa_f3db9d437c17 { get => ResourceManager.GetString("c213059c-d76d-4ed5-b4fa-f3db9d437c17", resourceCulture); }

        internal static string c2136ade_c5d7_4ee8_816e_dee90a0bb770 { get => ResourceManager.GetString("c2136ade-c5d7-4ee8-816e-dee90a0bb770", resourceCulture); }

        internal static string c21469a2_38ca_47a5_bd1b_52ffa36da81d { get => ResourceManager.GetString("c21469a2-38ca-47a5-bd1b-52ffa36da81d", resourceCulture); }

        internal static string c2213e20_2d63_46b4_8939_39c9e8f9df37 { get => ResourceManager.GetString("c2213e20-2d63-46b4-8939-39c9e8f9df37", resourceCulture); }

        internal static string c22652e0_1177_438b_8186_5c7f10022d79 { get => ResourceManager.GetString("c22652e0-1177-438b-8186-5c7f10022d79", resourceCulture); }

        internal static string c22c63bc_aea9_49ac_9e4d_e0dc336492e6 { get => ResourceManager.GetString("c22c63bc-aea9-49ac-9e4d-e0dc336492e6", resourceCulture); }

        internal static string c22cf6f3_6870_43ec_8ad1_e8ddafdeade7 { get => ResourceManager.GetString("c22cf6f3-6870-43ec-8ad1-e8ddafdeade7", resourceCulture); }

        internal static string c22e27e0_f2c7_437d_9aa6_4e7991244974 { get => ResourceManager.GetString("c22e27e0-f2c7-437d-9aa6-4e7991244974", resourceCulture); }

        internal static string c2320d6d_6121_4edd_afc2_00d5df6f8115 { get => ResourceManager.GetString("c2320d6d-6121-4edd-afc2-00d5df6f8115", resourceCulture); }

        internal static string c2472e2f_579a_4d08_8f3d_9be788c02016 { get => ResourceManager.GetString("c2472e2f-579a-4d08-8f3d-9be788c02016", resourceCulture); }

        internal static string c252f5c3_a1b0_4a36_9c5c_71b9c880a616 { get => ResourceManager.GetString("c252f5c3-a1b0-4a36-9c5c-71b9c880a616", resourceCulture); }

        internal static string c2640f23_b6ec_4922_bdb4_537b6fdcea9c { get => ResourceManager.GetString("c2640f23-b6ec-4922-bdb4-537b6fdcea9c", resourceCulture); }

        internal static string c2656efe_d2c8_4cbd_8e34_e16a47bfe5a1 { get => ResourceManager.GetString("c2656efe-d2c8-4cbd-8e34-e16a47bfe5a1", resourceCulture); }

        internal static string c26b3cba_e806_4803_bd25_f1f237659aab { get => ResourceManager.GetString("c26b3cba-e806-4803-bd25-f1f237659aab", resourceCulture); }

        internal static string c2770e7a_a141_4134_9e55_44021773d0a6 { get => ResourceManager.GetString("c2770e7a-a141-4134-9e55-44021773d0a6", resourceCulture); }

        internal static string c27c3518_3910_4cd3_bb04_f5196bf17ce3 { get => ResourceManager.GetString("c27c3518-3910-4cd3-bb04-f5196bf17ce3", resourceCulture); }

        internal static string c27d93a5_7cc8_4b89_9c99_740de9f440a0 { get => ResourceManager.GetString("c27d93a5-7cc8-4b89-9c99-740de9f440a0", resourceCulture); }

        internal static string c27ef653_dd08_4326_8635_43d86600375a { get => ResourceManager.GetString("c27ef653-dd08-4326-8635-43d86600375a", resourceCulture); }

        internal static string c28095db_bb17_43d3_aa28_f7cc430954bb { get => ResourceManager.GetString("c28095db-bb17-43d3-aa28-f7cc430954bb", resourceCulture); }

        internal static string c2836323_9325_4b73_90d8_10c50056db6b { get => ResourceManager.GetString("c2836323-9325-4b73-90d8-10c50056db6b", resourceCulture); }

        internal static string c286e392_d606_4239_b397_46b071c98d04 { get => ResourceManager.GetString("c286e392-d606-4239-b397-46b071c98d04", resourceCulture); }

        internal static string c28793d3_fec0_42ba_b7a6_7f9bde7228ad { get => ResourceManager.GetString("c28793d3-fec0-42ba-b7a6-7f9bde7228ad", resourceCulture); }

        internal static string c2892ac5_57f8_4c6d_9ec4_c9d94c86dcb5 { get => ResourceManager.GetString("c2892ac5-57f8-4c6d-9ec4-c9d94c86dcb5", resourceCulture); }

        internal static string c289644d_204b_46a0_afe9_9829d8524861 { get => ResourceManager.GetString("c289644d-204b-46a0-afe9-9829d8524861", resourceCulture); }

        internal static string c28c6a20_7504_46d5_ad4b_c45761be0fdb { get => ResourceManager.GetString("c28c6a20-7504-46d5-ad4b-c45761be0fdb", resourceCulture); }

        internal static string c28f3bff_cf81_4406_861a_e35986fe959e { get => ResourceManager.GetString("c28f3bff-cf81-4406-861a-e35986fe959e", resourceCulture); }

        internal static string c2aac601_9552_46b5_8c80_e00852dbdc9c { get => ResourceManager.GetString("c2aac601-9552-46b5-8c80-e00852dbdc9c", resourceCulture); }

        internal static string c2ad1fa9_2d1f_4016_a7c7_6a27f76f1c50 { get => ResourceManager.GetString("c2ad1fa9-2d1f-4016-a7c7-6a27f76f1c50", resourceCulture); }

        internal static string c2b411d9_6368_4ed5_8c96_54553a8f22eb { get => ResourceManager.GetString("c2b411d9-6368-4ed5-8c96-54553a8f22eb", resourceCulture); }

        internal static string c2c66c72_1d4a_43d6_9969_71c49c50e69d { get => ResourceManager.GetString("c2c66c72-1d4a-43d6-9969-71c49c50e69d", resourceCulture); }

        internal static string c2c74bf8_9ba2_4ff3_8a6e_51e687628617 { get => ResourceManager.GetString("c2c74bf8-9ba2-4ff3-8a6e-51e687628617", resourceCulture); }

        internal static string c2d98ff5_be9a_4365_ae60_db36b9e88f52 { get => ResourceManager.GetString("c2d98ff5-be9a-4365-ae60-db36b9e88f52", resourceCulture); }

        internal static string c2d9e129_033f_43df_abc4_3a8c0ac44472 { get => ResourceManager.GetString("c2d9e129-033f-43df-abc4-3a8c0ac44472", resourceCulture); }

        internal static string c2e33234_a344_4e97_ac4c_dcffbc2a0af3 { get => ResourceManager.GetString("c2e33234-a344-4e97-ac4c-dcffbc2a0af3", resourceCulture); }

        internal static string c2e4f3a1_03f9_4801_bae3_2647787f43fb { get => ResourceManager.GetString("c2e4f3a1-03f9-4801-bae3-2647787f43fb", resourceCulture); }

        internal static string c2f1e9bc_ae69_4774_af80_1efe16d74af6 { get => ResourceManager.GetString("c2f1e9bc-ae69-4774-af80-1efe16d74af6", resourceCulture); }

        internal static string c2f33411_731a_43cc_bf77_19d4ee1d0a63 { get => ResourceManager.GetString("c2f33411-731a-43cc-bf77-19d4ee1d0a63", resourceCulture); }

        internal static string c2f50928_e922_4f8b_995f_0487ff7a82dd { get => ResourceManager.GetString("c2f50928-e922-4f8b-995f-0487ff7a82dd", resourceCulture); }

        internal static string c2f7f50e_7a1e_4ab9_99c3_bb540dbcf7b2 { get => ResourceManager.GetString("c2f7f50e-7a1e-4ab9-99c3-bb540dbcf7b2", resourceCulture); }

        internal static string c2fe6186_4b28_44ec_809d_f557368fcb0f { get => ResourceManager.GetString("c2fe6186-4b28-44ec-809d-f557368fcb0f", resourceCulture); }

        internal static string c303d957_45e7_4cfb_b3e4_c8813934b5a7 { get => ResourceManager.GetString("c303d957-45e7-4cfb-b3e4-c8813934b5a7", resourceCulture); }

        internal static string c3041e10_655f_4192_89fd_d9099837e3a6 { get => ResourceManager.GetString("c3041e10-655f-4192-89fd-d9099837e3a6", resourceCulture); }

        internal static string c3089d36_8562_456d_9e99_3d8318f03218 { get => ResourceManager.GetString("c3089d36-8562-456d-9e99-3d8318f03218", resourceCulture); }

        internal static string c30e1cce_75df_477e_8b52_6c785d5239fc { get => ResourceManager.GetString("c30e1cce-75df-477e-8b52-6c785d5239fc", resourceCulture); }

        internal static string c31035ff_c300_4c57_92a0_0622070c4570 { get => ResourceManager.GetString("c31035ff-c300-4c57-92a0-0622070c4570", resourceCulture); }

        internal static string c31b3c5a_3cad_48e9_b618_0c5bd2d26a96 { get => ResourceManager.GetString("c31b3c5a-3cad-48e9-b618-0c5bd2d26a96", resourceCulture); }
    }
}
