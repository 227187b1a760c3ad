namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _6d9ec08d_bb84_4ef5_ada9_c45f7efb574a {
            get {
                return ResourceManager.GetString("6d9ec08d-bb84-4ef5-ada9-c45f7efb574a", resourceCulture);
            }
        }
        
        internal static string _6da28933_b0bf_4ede_addb_35f1298f4ecd {
            get {
                return ResourceManager.GetString("6da28933-b0bf-4ede-addb-35f1298f4ecd", resourceCulture);
            }
        }
        
        internal static string _6da776a6_c86f_4f0d_bb16_0480289b3510 {
            get {
                return ResourceManager.GetString("6da776a6-c86f-4f0d-bb16-0480289b3510", resourceCulture);
            }
        }
        
        internal static string _6dacf34a_2780_4eab_8008_778077856328 {
            get {
                return ResourceManager.GetString("6dacf34a-2780-4eab-8008-778077856328", resourceCulture);
            }
        }
        
        internal static string _6dbc87da_639d_446b_b1bc_20c6d12b7222 {
            get {
                return ResourceManager.GetString("6dbc87da-639d-446b-b1bc-20c6d12b7222", resourceCulture);
            }
        }
        
        internal static string _6dc16034_945c_4993_af41_5331fdc106c4 {
            get {
                return ResourceManager.GetString("6dc16034-945c-4993-af41-5331fdc106c4", resourceCulture);
            }
        }
        
        internal static string _6dc47d3c_bfab_4f82_b1c3_07bbb4131d0c {
            get {
                return ResourceManager.GetString("6dc47d3c-bfab-4f82-b1c3-07bbb4131d0c", resourceCulture);
            }
        }
        
        internal static string _6dc5b794_7076_4f5a_bcc0_4792eb26ad95 {
            get {
                return ResourceManager.GetString("6dc5b794-7076-4f5a-bcc0-4792eb26ad95", resourceCulture);
            }
        }
        
        internal static string _6dc79143_6369_49d9_8175_1a4dab5b7cec {
            get {
                return ResourceManager.GetString("6dc79143-6369-49d9-8175-1a4dab5b7cec", resourceCulture);
            }
        }
        
        internal static string _6dc835d1_6c5b_43a7_b541_7f1bb04d5263 {
            get {
                return ResourceManager.GetString("6dc835d1-6c5b-43a7-b541-7f1bb04d5263", resourceCulture);
            }
        }
        
        internal static string _6dd72e54_f9c5_49af_94f9_102af7065be0 {
            get {
                return ResourceManager.GetString("6dd72e54-f9c5-49af-94f9-102af7065be0", resourceCulture);
            }
        }
        
        internal static string _6dd77855_10c6_45ed_8749_c7b71f35adc8 {
            get {
                return ResourceManager.GetString("6dd77855-10c6-45ed-8749-c7b71f35adc8", resourceCulture);
            }
        }
        
        internal static string _6de507d9_bfec_46e6_b4d4_09ecb9bfe3c5 {
            get {
                return ResourceManager.GetString("6de507d9-bfec-46e6-b4d4-09ecb9bfe3c5", resourceCulture);
            }
        }
        
        internal static string _6de68deb_5a14_436c_a8ce_1ea0e2fd3fb9 {
            get {
                return ResourceManager.GetString("6de68deb-5a14-436c-a8ce-1ea0e2fd3fb9", resourceCulture);
            }
        }
        
        internal static string _6de8b709_0bd4_46bc_9528_16d497ffff02 {
            get {
                return ResourceManager.GetString("6de8b709-0bd4-46bc-9528-16d497ffff02", resourceCulture);
            }
        }
        
        internal static string _6dffbb0a_e10b_4a64_ba57_59cdc514167a {
            get {
                return ResourceManager.GetString("6dffbb0a-e10b-4a64-ba57-59cdc514167a", resourceCulture);
            }
        }
        
        internal static string _6e0d3b47_8a02_464e_a63b_c8f0a20a39e7 {
            get {
                return ResourceManager.GetString("6e0d3b47-8a02-464e-a63b-c8f0a20a39e7", resourceCulture);
            }
        }
        
        internal static string _6e152732_ea55_4066_8b55_1e5e10357839 {
            get {
                return ResourceManager.GetString("6e152732-ea55-4066-8b55-1e5e10357839", resourceCulture);
            }
        }
        
        internal static string _6e1b17be_f340_4daf_b519_9e8ba3ac5265 {
            get {
                return ResourceManager.GetString("6e1b17be-f340-4daf-b519-9e8ba3ac5265", resourceCulture);
            }
        }
        
        internal static string _6e1c647c_7a4d_4a4c_8f16_d5dfcb46ad9c {
            get {
                return ResourceManager.GetString("6e1c647c-7a4d-4a4c-8f16-d5dfcb46ad9c", resourceCulture);
            }
        }
        
        internal static string _6e22f3aa_ca32_4a3f_ae5f_a4682dce3ec1 {
            get {
                return ResourceManager.GetString("6e22f3aa-ca32-4a3f-ae5f-a4682dce3ec1", resourceCulture);
            }
        }
        
        internal static string _6e27c47c_746f_45b6_b9d1_07d61cf92c56 {
            get {
                return ResourceManager.GetString("6e27c47c-746f-45b6-b9d1-07d61cf92c56", resourceCulture);
            }
        }
        
        internal static string _6e283fb2_0f3b_4e3e_ba68_091830468601 {
            get {
                return ResourceManager.GetString("6e283fb2-0f3b-4e3e-ba68-091830468601", resourceCulture);
            }
        }
        
        internal static string _6e28c057_561b_4df3_bdd7_123791111157 {
            get {
                return ResourceManager.GetString("6e28c057-561b-4df3-bdd7-123791111157", resourceCulture);
            }
        }
        
        internal static string _6e30e70c_4e4f_46d5_8af3_ad1697e04b92 {
            get {
                return ResourceManager.GetString("6e30e70c-4e4f-46d5-8af3-ad1697e04b92", resourceCulture);
            }
        }
        
        internal static string _6e4a41af_452f_45fa_9b0d_12bdb98f430a {
            get {
                return ResourceManager.GetString("6e4a41af-452f-45fa-9b0d-12bdb98f430a", resourceCulture);
            }
        }
        
        internal static string _6e5832e6_25a6_4f79_890d_2cba1efddd6d {
            get {
                return ResourceManager.GetString("6e5832e6-25a6-4f79-890d-2cba1efddd6d", resourceCulture);
            }
        }
        
        internal static string _6e5866f2_32ef_4a42_905b_f96bbb36b2e0 {
            get {
                return ResourceManager.GetString("6e5866f2-32ef-4a42-905b-f96bbb36b2e0", resourceCulture);
            }
        }
        
        internal static string _6e5e8c42_8e94_4fb5_aa0d_e2cd5fa18636 {
            get {
                return ResourceManager.GetString("6e5e8c42-8e94-4fb5-aa0d-e2cd5fa18636", resourceCulture);
            }
        }
        
        internal static string _6e603466_ae20_4230_a9b9_3fab89ef1600 {
            get {
                return ResourceManager.GetString("6e603466-ae20-4230-a9b9-3fab89ef1600", resourceCulture);
            }
        }
        
        internal static string _6e616677_53ef_4d65_8188_d33569eeab7d {
            get {
                return ResourceManager.GetString("6e616677-53ef-4d65-8188-d33569eeab7d", resourceCulture);
            }
        }
        
        internal static string _6e69bc9a_3c74_475d_ad34_3495f3794729 {
            get {
                return ResourceManager.GetString("6e69bc9a-3c74-475d-ad34-3495f3794729", resourceCulture);
            }
        }
        
        internal static string _6e6fa5f9_0782_42b4_a4d5_9ebcda067352 {
            get {
                return ResourceManager.GetString("6e6fa5f9-0782-42b4-a4d5-9ebcda067352", resourceCulture);
            }
        }
        
        internal static string _6e788635_03ee_445e_beea_2b50100743a5 {
            get {
                return ResourceManager.GetString("6e788635-03ee-445e-beea-2b50100743a5", resourceCulture);
            }
        }
        
        internal static string _6e78e943_890d_4408_a2fb_2893ed5f06ed {
            get {
                return ResourceManager.GetString("6e78e943-890d-4408-a2fb-2893ed5f06ed", resourceCulture);
            }
        }
        
        internal static string _6e7a1403_8fe6_422d_b064_2d999b8e0f68 {
            get {
                return ResourceManager.GetString("6e7a1403-8fe6-422d-b064-2d999b8e0f68", resourceCulture);
            }
        }
        
        internal static string _6e966705_cf4a_48bf_ad6c_19432366f386 {
            get {
                return ResourceManager.GetString("6e966705-cf4a-48bf-ad6c-19432366f386", resourceCulture);
            }
        }
        
        internal static string _6e96fdf3_c720_4618_860d_397a0288093b {
            get {
                return ResourceManager.GetString("6e96fdf3-c720-4618-860d-397a0288093b", resourceCulture);
            }
        }
        
        internal static string _6ea06b9c_f845_4f9a_ae35_57867d7d5764 {
            get {
                return ResourceManager.GetString("6ea06b9c-f845-4f9a-ae35-57867d7d5764", resourceCulture);
            }
        }
        
        internal static string _6ea104fd_7ee5_4d33_bf21_2665a8e9583d {
            get {
                return ResourceManager.GetString("6ea104fd-7ee5-4d33-bf21-2665a8e9583d", resourceCulture);
            }
        }
        
        internal static string _6ea82b58_dd4e_4f19_8c69_7422893e626b {
            get {
                return ResourceManager.GetString("6ea82b58-dd4e-4f19-8c69-7422893e626b", resourceCulture);
            }
        }
        
        internal static string _6eafac7d_fcf7_4886_90cf_1676d1ebf3f9 {
            get {
                return ResourceManager.GetString("6eafac7d-fcf7-4886-90cf-1676d1ebf3f9", resourceCulture);
            }
        }
        
        internal static string _6eb0e71a_2af6_4daa_93b1_306a6b9673c9 {
            get {
                return ResourceManager.GetString("6eb0e71a-2af6-4daa-93b1-306a6b9673c9", resourceCulture);
            }
        }
        
        internal static string _6eb3fd9b_883a_4814_9fe8_3006abbc951f {
            get {
                return ResourceManager.GetString("6eb3fd9b-883a-4814-9fe8-3006abbc951f", resourceCulture);
            }
        }
        
        internal static string _6eb677cc_1dd4_48f0_92ac_5f878e68fde3 {
            get {
                return ResourceManager.GetString("6eb677cc-1dd4-48f0-92ac-5f878e68fde3", resourceCulture);
            }
        }
        
        internal static string _6ec1bf7e_61a7_4cf7_a69b_ee770c6e4538 {
            get {
                return ResourceManager.GetString("6ec1bf7e-61a7-4cf7-a69b-ee770c6e4538", resourceCulture);
            }
        }
        
        internal static string _6ec34de9_4380_4c57_a885_eda4bcd82270 {
            get {
                return ResourceManager.GetString("6ec34de9-4380-4c57-a885-eda4bcd82270", resourceCulture);
            }
        }
        
        internal static string _6ec84304_7fc6_4df4_bae6_63a7d9ba8bee {
            get {
                return ResourceManager.GetString("6ec84304-7fc6-4df4-bae6-63a7d9ba8bee", resourceCulture);
            }
        }
        
        internal static string _6eca0ec4_20ef_4120_aeef_b35f4e8758e7 {
            get {
                return ResourceManager.GetString("6eca0ec4-20ef-4120-aeef-b35f4e8758e7", resourceCulture);
            }
        }
        
        internal static string _6ed98e98_a4e9_458b_bdc4_b2f516c85f8f {
            get {
                return ResourceManager.GetString("6ed98e98-a4e9-458b-bdc4-b2f516c85f8f", resourceCulture);
            }
        }
        
        internal static string _6eda2bdd_e445_4ad9_b3de_f4b3f9f37c54 {
            get {
                return ResourceManager.GetString("6eda2bdd-e445-4ad9-b3de-f4b3f9f37c54", resourceCulture);
            }
        }
        
        internal static string _6edda66e_ff74_47f8_9527_4af727b34dbe {
            get {
                return ResourceManager.GetString("6edda66e-ff74-47f8-9527-4af727b34dbe", resourceCulture);
            }
        }
        
        internal static string _6eded40d_c028_4150_9932_456cff5639e1 {
            get {
                return ResourceManager.GetString("6eded40d-c028-4150-9932-456cff5639e1", resourceCulture);
            }
        }
        
        internal static string _6ee59d35_b578_404a_8ea3_9bf003f91088 {
            get {
                return ResourceManager.GetString("6ee59d35-b578-404a-8ea3-9bf003f91088", resourceCulture);
            }
        }
        
        internal static string _6efdda7b_5121_4654_ad2c_c4f90a384690 {
            get {
                return ResourceManager.GetString("6efdda7b-5121-4654-ad2c-c4f90a384690", resourceCulture);
            }
        }
        
        internal static string _6f0424da_38ba_48dd_b76d_859c8f58ed42 {
            get {
                return ResourceManager.GetString("6f0424da-38ba-48dd-b76d-859c8f58ed42", resourceCulture);
            }
        }
        
        internal static string _6f0530c2_cabd_44e2_891a_075530f78601 {
            get {
                return ResourceManager.GetString("6f0530c2-cabd-44e2-891a-075530f78601", resourceCulture);
            }
        }
        
        internal static string _6f07f34f_28cd_4bd0_abd8_c0d321a6346c {
            get {
                return ResourceManager.GetString("6f07f34f-28cd-4bd0-abd8-c0d321a6346c", resourceCulture);
            }
        }
        
        internal static string _6f093630_fb10_4cc7_b3b8_9cbd4acff9fc {
            get {
                return ResourceManager.GetString("6f093630-fb10-4cc7-b3b8-9cbd4acff9fc", resourceCulture);
            }
        }
        
        internal static string _6f0c3540_aff1_46c1_8ccf_17da52a4c2d2 {
            get {
                return ResourceManager.GetString("6f0c3540-aff1-46c1-8ccf-17da52a4c2d2", resourceCulture);
            }
        }
        
        internal static string _6f182d0d_09b0_4eea_b615_3eff0640b771 {
            get {
                return ResourceManager.GetString("6f182d0d-09b0-4eea-b615-3eff0640b771", resourceCulture);
            }
        }
        
        internal static string _6f2083f9_0bb6_4d8a_b093_f615700c36c3 {
            get {
                return ResourceManager.GetString("6f2083f9-0bb6-4d8a-b093-f615700c36c3", resourceCulture);
            }
        }
        
        internal static string _6f21178b_f30f_47ed_be3d_27aa4a05fdbf {
            get {
                return ResourceManager.GetString("6f21178b-f30f-47ed-be3d-27aa4a05fdbf", resourceCulture);
            }
        }
        
        internal static string _6f229a45_6f63_4667_8e81_171eb8c0bbf2 {
            get {
                return ResourceManager.GetString("6f229a45-6f63-4667-8e81-171eb8c0bbf2", resourceCulture);
            }
        }
        
        internal static string _6f23362e_b248_448a_8aaa_7b24c0f91058 {
            get {
                return ResourceManager.GetString("6f23362e-b248-448a-8aaa-7b24c0f91058", resourceCulture);
            }
        }
        
        internal static string _6f246037_21b2_4c69_a860_6ccafb4ad724 {
            get {
                return ResourceManager.GetString("6f246037-21b2-4c69-a860-6ccafb4ad724", resourceCulture);
            }
        }
        
        internal static string _6f36fc3b_7f9c_403d_b4d6_cf075361cd05 {
            get {
                return ResourceManager.GetString("6f36fc3b-7f9c-403d-b4d6-cf075361cd05", resourceCulture);
            }
        }
        
        internal static string _6f466964_9aa5_423e_84c3_203623c12867 {
            get {
                return ResourceManager.GetString("6f466964-9aa5-423e-84c3-203623c12867", resourceCulture);
            }
        }
        
        internal static string _6f4efbb5_c01d_4c36_8398_bb8d242b6d67 {
            get {
                return ResourceManager.GetString("6f4efbb5-c01d-4c36-8398-bb8d242b6d67", resourceCulture);
            }
        }
        
        internal static string _6f584356_3442_40c8_8c86_97fea615ee96 {
            get {
                return ResourceManager.GetString("6f584356-3442-40c8-8c86-97fea615ee96", resourceCulture);
            }
        }
        
        internal static string _6f5a1b98_69f6_4c81_abea_93aab3f12ba3 {
            get {
                return ResourceManager.GetString("6f5a1b98-69f6-4c81-abea-93aab3f12ba3", resourceCulture);
            }
        }
        
        internal static string _6f5b2834_efaa_4154_a607_32044fffc3fd {
            get {
                return ResourceManager.GetString("6f5b2834-efaa-4154-a607-32044fffc3fd", resourceCulture);
            }
        }
        
        internal static string _6f5d6456_ea12_4094_9f80_de141aa63588 {
            get {
                return ResourceManager.GetString("6f5d6456-ea12-4094-9f80-de141aa63588", resourceCulture);
            }
        }
        
        internal static string _6f5ee3df_9420_42b0_ac5c_260d2544c91e {
            get {
                return ResourceManager.GetString("6f5ee3df-9420-42b0-ac5c-260d2544c91e", resourceCulture);
            }
        }
        
        internal static string _6f683db2_4a4b_423a_be63_e4984aebd285 {
            get {
                return ResourceManager.GetString("6f683db2-4a4b-423a-be63-e4984aebd285", resourceCulture);
            }
        }
        
        internal static string _6f727acf_648f_4b8a_84dc_1bb71b96dfd5 {
            get {
                return ResourceManager.GetString("6f727acf-648f-4b8a-84dc-1bb71b96dfd5", resourceCulture);
            }
        }
        
        internal static string _6f7eddbd_7607_4ff2_a82f_55565d1645c8 {
            get {
                return ResourceManager.GetString("6f7eddbd-7607-4ff2-a82f-55565d1645c8", resourceCulture);
            }
        }
        
        internal static string _6f8a8e11_ac5f_4c20_acca_f29b0e9e2470 {
            get {
                return ResourceManager.GetString("6f8a8e11-ac5f-4c20-acca-f29b0e9e2470", resourceCulture);
            }
        }
        
        internal static string _6f8beba6_7386_4492_8518_2b552db22652 {
            get {
                return ResourceManager.GetString("6f8beba6-7386-4492-8518-2b552db22652", resourceCulture);
            }
        }
        
        internal static string _6f8d3688_e548_49e5_91b0_5774bfdcec7b {
            get {
                return ResourceManager.GetString("6f8d3688-e548-49e5-91b0-5774bfdcec7b", resourceCulture);
            }
        }
        
        internal static string _6f8e519e_8754_45b4_b77f_123df85fdbd3 {
            get {
                return ResourceManager.GetString("6f8e519e-8754-45b4-b77f-123df85fdbd3", resourceCulture);
            }
        }
        
        internal static string _6f96987e_df57_4418_8f32_2032fcbe6fe9 {
            get {
                return ResourceManager.GetString("6f96987e-df57-4418-8f32-2032fcbe6fe9", resourceCulture);
            }
        }
        
        internal static string _6f9f08f0_1417_429e_9e43_6b680ec69171 {
            get {
                return ResourceManager.GetString("6f9f08f0-1417-429e-9e43-6b680ec69171", resourceCulture);
            }
        }
        
        internal static string _6faa707d_830b_4a90_8ab1_d43b713ca93c {
            get {
                return ResourceManager.GetString("6faa707d-830b-4a90-8ab1-d43b713ca93c", resourceCulture);
            }
        }
        
        internal static string _6fadbd4f_171c_4070_90a7_30d216343022 {
            get {
                return ResourceManager.GetString("6fadbd4f-171c-4070-90a7-30d216343022", resourceCulture);
            }
        }
        
        internal static string _6fb097ec_ac7b_44d9_b6f5_6d8b8574f649 {
            get {
                return ResourceManager.GetString("6fb097ec-ac7b-44d9-b6f5-6d8b8574f649", resourceCulture);
            }
        }
        
        internal static string _6fb6d4f4_a856_4e6e_b3fc_6774612c4191 {
            get {
                return ResourceManager.GetString("6fb6d4f4-a856-4e6e-b3fc-6774612c4191", resourceCulture);
            }
        }
        
        internal static string _6fb727fe_7707_4a62_b247_72516a52ea08 {
            get {
                return ResourceManager.GetString("6fb727fe-7707-4a62-b247-72516a52ea08", resourceCulture);
            }
        }
        
        internal static string _6fbab592_f80c_42df_8615_7af235ed2778 {
            get {
                return ResourceManager.GetString("6fbab592-f80c-42df-8615-7af235ed2778", resourceCulture);
            }
        }
        
        internal static string _6fc29ffa_6f32_4d22_8ba1_b69fe42f081e {
            get {
                return ResourceManager.GetString("6fc29ffa-6f32-4d22-8ba1-b69fe42f081e", resourceCulture);
            }
        }
        
        internal static string _6fc42a76_d771_40f8_b705_12fb0ad454aa {
            get {
                return ResourceManager.GetString("6fc42a76-d771-40f8-b705-12fb0ad454aa", resourceCulture);
            }
        }
        
        internal static string _6fca3c55_d3cc_460c_bab9_62a86a073b0b {
            get {
                return ResourceManager.GetString("6fca3c55-d3cc-460c-bab9-62a86a073b0b", resourceCulture);
            }
        }
        
        internal static string _6fcd0edb_fc7a_4c26_b636_af53d1df3556 {
            get {
                return ResourceManager.GetString("6fcd0edb-fc7a-4c26-b636-af53d1df3556", resourceCulture);
            }
        }
        
        internal static string _6fd15990_0ca3_42a8_b338_81f024c61e05 {
            get {
                return ResourceManager.GetString("6fd15990-0ca3-42a8-b338-81f024c61e05", resourceCulture);
            }
        }
        
        internal static string _6fd23b34_b405_47fa_a862_f0f014779bda {
            get {
                return ResourceManager.GetString("6fd23b34-b405-47fa-a862-f0f014779bda", resourceCulture);
            }
        }
        
        internal static string _6fde01a6_f837_4959_95b9_fc940dd94bcf {
            get {
                return ResourceManager.GetString("6fde01a6-f837-4959-95b9-fc940dd94bcf", resourceCulture);
            }
        }
        
        internal static string _6fe44fbf_d03d_4f21_87da_2121b1cf7cd7 {
            get {
                return ResourceManager.GetString("6fe44fbf-d03d-4f21-87da-2121b1cf7cd7", resourceCulture);
            }
        }
        
        internal static string _6fe9f9d6_25f9_4dd1_a745_ffc51340c029 {
            get {
                return ResourceManager.GetString("6fe9f9d6-25f9-4dd1-a745-ffc51340c029", resourceCulture);
            }
        }
        
        internal static string _6fec3d22_10c3_42cb_aa69_a830568b1ed4 {
            get {
                return ResourceManager.GetString("6fec3d22-10c3-42cb-aa69-a830568b1ed4", resourceCulture);
            }
        }
        
        internal static string _6fed9ebe_c69c_43c0_9794_5bc6b58016d1 {
            get {
                return ResourceManager.GetString("6fed9ebe-c69c-43c0-9794-5bc6b58016d1", resourceCulture);
            }
        }
        
        internal static string _6ff3a8bb_e977_4260_9cf3_82286af48dbf {
            get {
                return ResourceManager.GetString("6ff3a8bb-e977-4260-9cf3-82286af48dbf", resourceCulture);
            }
        }
        
        internal static string _6ff59638_3785_4eb5_a4c5_a20eedbc2826 {
            get {
                return ResourceManager.GetString("6ff59638-3785-4eb5-a4c5-a20eedbc2826", resourceCulture);
            }
        }
        
        internal static string _700257b2_f8db_46c8_9dd2_4839f7ef81ee {
            get {
                return ResourceManager.GetString("700257b2-f8db-46c8-9dd2-4839f7ef81ee", resourceCulture);
            }
        }
        
        internal static string _7005eea8_02a1_427f_8c05_aed3c0fbf26b {
            get {
                return ResourceManager.GetString("7005eea8-02a1-427f-8c05-aed3c0fbf26b", resourceCulture);
            }
        }
        
        internal static string _70076a15_7a22_401d_a491_07fc15ac13fb {
            get {
                return ResourceManager.GetString("70076a15-7a22-401d-a491-07fc15ac13fb", resourceCulture);
            }
        }
        
        internal static string _701088fb_5b4c_4248_909c_15b8ff56992b {
            get {
                return ResourceManager.GetString("701088fb-5b4c-4248-909c-15b8ff56992b", resourceCulture);
            }
        }
        
        internal static string _701224d5_ec57_4982_bcb3_2e4e3c4352ee {
            get {
                return ResourceManager.GetString("701224d5-ec57-4982-bcb3-2e4e3c4352ee", resourceCulture);
            }
        }
        
        internal static string _70155dc4_e15a_4c6f_9071_2b3781428bec {
            get {
                return ResourceManager.GetString("70155dc4-e15a-4c6f-9071-2b3781428bec", resourceCulture);
            }
        }
        
        internal static string _70161d61_5817_43f5_9e13_e2607307f9db {
            get {
                return ResourceManager.GetString("70161d61-5817-43f5-9e13-e2607307f9db", resourceCulture);
            }
        }
        
        internal static string _701f223a_5a7c_4ae4_a2a7_29161d722176 {
            get {
                return ResourceManager.GetString("701f223a-5a7c-4ae4-a2a7-29161d722176", resourceCulture);
            }
        }
        
        internal static string _70273a52_3823_4d6a_a892_bd58051470fd {
            get {
                return ResourceManager.GetString("70273a52-3823-4d6a-a892-bd58051470fd", resourceCulture);
            }
        }
        
        internal static string _7028703d_edd3_4cdc_bd5e_908b8fc7270b {
            get {
                return ResourceManager.GetString("7028703d-edd3-4cdc-bd5e-908b8fc7270b", resourceCulture);
            }
        }
        
        internal static string _702970d7_c385_44b8_850d_95174cf3e5f5 {
            get {
                return ResourceManager.GetString("702970d7-c385-44b8-850d-95174cf3e5f5", resourceCulture);
            }
        }
        
        internal static string _7034acc1_7373_46df_86ac_d5eb7397ea35 {
            get {
                return ResourceManager.GetString("7034acc1-7373-46df-86ac-d5eb7397ea35", resourceCulture);
            }
        }
        
        internal static string _7035f3a0_d338_43e7_b748_6d5e44d3af88 {
            get {
                return ResourceManager.GetString("7035f3a0-d338-43e7-b748-6d5e44d3af88", resourceCulture);
            }
        }
        
        internal static string _7038390b_aaba_44eb_8874_735d36495237 {
            get {
                return ResourceManager.GetString("7038390b-aaba-44eb-8874-735d36495237", resourceCulture);
            }
        }
        
        internal static string _703b4ecb_6611_452d_86de_73df1eb446dc {
            get {
                return ResourceManager.GetString("703b4ecb-6611-452d-86de-73df1eb446dc", resourceCulture);
            }
        }
        
        internal static string _703b977e_4c32_4f6a_a958_88a737d8fb41 {
            get {
                return ResourceManager.GetString("703b977e-4c32-4f6a-a958-88a737d8fb41", resourceCulture);
            }
        }
        
        internal static string _703cf5be_03c7_42c0_9d1c_4ac387549c2a {
            get {
                return ResourceManager.GetString("703cf5be-03c7-42c0-9d1c-4ac387549c2a", resourceCulture);
            }
        }
        
        internal static string _70414e55_6a83_4793_93f7_e01f9dc3d38f {
            get {
                return ResourceManager.GetString("70414e55-6a83-4793-93f7-e01f9dc3d38f", resourceCulture);
            }
        }
        
        internal static string _70424cd7_bc4f_4466_b771_26b9979f0527 {
            get {
                return ResourceManager.GetString("70424cd7-bc4f-4466-b771-26b9979f0527", resourceCulture);
            }
        }
        
        internal static string _704391cb_aaba_452d_a7b3_ee347da155d6 {
            get {
                return ResourceManager.GetString("704391cb-aaba-452d-a7b3-ee347da155d6", resourceCulture);
            }
        }
        
        internal static string _7043b93a_3cf9_4be2_8c4a_e80f840d5e2a {
            get {
                return ResourceManager.GetString("7043b93a-3cf9-4be2-8c4a-e80f840d5e2a", resourceCulture);
            }
        }
        
        internal static string _704e4928_04bc_46e8_9c73_85b2ad56f306 {
            get {
                return ResourceManager.GetString("704e4928-04bc-46e8-9c73-85b2ad56f306", resourceCulture);
            }
        }
        
        internal static string _70535fe1_8af2_4577_b0b7_fc95f06f8188 {
            get {
                return ResourceManager.GetString("70535fe1-8af2-4577-b0b7-fc95f06f8188", resourceCulture);
            }
        }
        
        internal static string _7055f349_2840_4b05_a4fd_32afb90b74ec {
            get {
                return ResourceManager.GetString("7055f349-2840-4b05-a4fd-32afb90b74ec", resourceCulture);
            }
        }
        
        internal static string _705a9aee_ba34_432c_aa1c_6338461f9b94 {
            get {
                return ResourceManager.GetString("705a9aee-ba34-432c-aa1c-6338461f9b94", resourceCulture);
            }
        }
        
        internal static string _705c2015_b362_4b41_9aa5_b45ef10d868c {
            get {
                return ResourceManager.GetString("705c2015-b362-4b41-9aa5-b45ef10d868c", resourceCulture);
            }
        }
        
        internal static string _705d27db_c904_41ab_ab48_83d093a05394 {
            get {
                return ResourceManager.GetString("705d27db-c904-41ab-ab48-83d093a05394", resourceCulture);
            }
        }
        
        internal static string _70681075_b8bc_4cbf_b544_9aa26edaf12a {
            get {
                return ResourceManager.GetString("70681075-b8bc-4cbf-b544-9aa26edaf12a", resourceCulture);
            }
        }
        
        internal static string _70682f69_8039_45b4_b017_9d80885d383c {
            get {
                return ResourceManager.GetString("70682f69-8039-45b4-b017-9d80885d383c", resourceCulture);
            }
        }
        
        internal static string _706f5c84_2aaf_47fb_97f3_d117d1c882b6 {
            get {
                return ResourceManager.GetString("706f5c84-2aaf-47fb-97f3-d117d1c882b6", resourceCulture);
            }
        }
        
        internal static string _707167c4_21df_4333_900b_5eac6d8214b6 {
            get {
                return ResourceManager.GetString("707167c4-21df-4333-900b-5eac6d8214b6", resourceCulture);
            }
        }
        
        internal static string _707dd32a_3ca3_416d_b720_b2ecbcc18318 {
            get {
                return ResourceManager.GetString("707dd32a-3ca3-416d-b720-b2ecbcc18318", resourceCulture);
            }
        }
        
        internal static string _707ffe6a_16b4_4c53_9c39_d15bdd614894 {
            get {
                return ResourceManager.GetString("707ffe6a-16b4-4c53-9c39-d15bdd614894", resourceCulture);
            }
        }
        
        internal static string _7081cc73_8f96_420c_9e94_c749ab63feaf {
            get {
                return ResourceManager.GetString("7081cc73-8f96-420c-9e94-c749ab63feaf", resourceCulture);
            }
        }
        
        internal static string _708a5760_c09b_478e_9605_b3a7dc9fdb13 {
            get {
                return ResourceManager.GetString("708a5760-c09b-478e-9605-b3a7dc9fdb13", resourceCulture);
            }
        }
        
        internal static string _70a1f9df_9eb4_4ee1_9c4a_0be061207c60 {
            get {
                return ResourceManager.GetString("70a1f9df-9eb4-4ee1-9c4a-0be061207c60", resourceCulture);
            }
        }
        
        internal static string _70a5e5c4_82de_43aa_9db4_e11592875bae {
            get {
                return ResourceManager.GetString("70a5e5c4-82de-43aa-9db4-e11592875bae", resourceCulture);
            }
        }
        
        internal static string _70a7527b_b8ae_4f0f_82e9_dabf19a92247 {
            get {
                return ResourceManager.GetString("70a7527b-b8ae-4f0f-82e9-dabf19a92247", resourceCulture);
            }
        }
        
        internal static string _70aea25b_2c01_4b4f_9408_4d71dfa6b939 {
            get {
                return ResourceManager.GetString("70aea25b-2c01-4b4f-9408-4d71dfa6b939", resourceCulture);
            }
        }
    }
}
