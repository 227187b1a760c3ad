namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        internal static string b6b3dfb9_d153_4f02_86c4_e6215ca3412a {
            get {
                return ResourceManager.GetString("b6b3dfb9-d153-4f02-86c4-e6215ca3412a", resourceCulture);
            }
        }
        internal static string b6b79740_dee2_400c_9fd8_0fede2cdb356 {
            get {
                return ResourceManager.GetString("b6b79740-dee2-400c-9fd8-0fede2cdb356", resourceCulture);
            }
        }
        internal static string b6ba78af_6343_4f89_9f92_07436808cd74 {
            get {
                return ResourceManager.GetString("b6ba78af-6343-4f89-9f92-07436808cd74", resourceCulture);
            }
        }
        internal static string b6be0ee0_a58a_4129_b756_005ede0f3de5 {
            get {
                return ResourceManager.GetString("b6be0ee0-a58a-4129-b756-005ede0f3de5", resourceCulture);
            }
        }
        internal static string b6c6b6c7_f5bf_4a44_b5a9_9ddac125e6b1 {
            get {
                return ResourceManager.GetString("b6c6b6c7-f5bf-4a44-b5a9-9ddac125e6b1", resourceCulture);
            }
        }
        internal static string b6c905fa_9a14_4208_be97_66a5d5bc00b1 {
            get {
                return ResourceManager.GetString("b6c905fa-9a14-4208-be97-66a5d5bc00b1", resourceCulture);
            }
        }
        internal static string b6cc31b7_0bb0_4851_b9cb_193b479cbb4d {
            get {
                return ResourceManager.GetString("b6cc31b7-0bb0-4851-b9cb-193b479cbb4d", resourceCulture);
            }
        }
        internal static string b6cfc201_c63b_42db_99df_b2189109bb24 {
            get {
                return ResourceManager.GetString("b6cfc201-c63b-42db-99df-b2189109bb24", resourceCulture);
            }
        }
        internal static string b6d2a300_519e_4fbb_8262_0589da27cd4e {
            get {
                return ResourceManager.GetString("b6d2a300-519e-4fbb-8262-0589da27cd4e", resourceCulture);
            }
        }
        internal static string b6d82ac5_838e_4cad_98e9_3c808119e720 {
            get {
                return ResourceManager.GetString("b6d82ac5-838e-4cad-98e9-3c808119e720", resourceCulture);
            }
        }
        internal static string b6dac03e_6c14_4bcb_bc9f_db5e408a7249 {
            get {
                return ResourceManager.GetString("b6dac03e-6c14-4bcb-bc9f-db5e408a7249", resourceCulture);
            }
        }
        internal static string b6df7ed7_1f5f_4328_b01c_ca67b508eb8f {
            get {
                return ResourceManager.GetString("b6df7ed7-1f5f-4328-b01c-ca67b508eb8f", resourceCulture);
            }
        }
        internal static string b6ea6c38_e31b_46dd_8559_2b6a31f672dd {
            get {
                return ResourceManager.GetString("b6ea6c38-e31b-46dd-8559-2b6a31f672dd", resourceCulture);
            }
        }
        internal static string b6ec5b6a_91b3_4636_b4f5_5e123da048a4 {
            get {
                return ResourceManager.GetString("b6ec5b6a-91b3-4636-b4f5-5e123da048a4", resourceCulture);
            }
        }
        internal static string b6f1db1a_3867_4418_b966_b04eb2c271f5 {
            get {
                return ResourceManager.GetString("b6f1db1a-3867-4418-b966-b04eb2c271f5", resourceCulture);
            }
        }
        internal static string b6f58658_a0c8_49ce_a203_dabe81ee96d5 {
            get {
                return ResourceManager.GetString("b6f58658-a0c8-49ce-a203-dabe81ee96d5", resourceCulture);
            }
        }
        internal static string b6f6088d_32fa_4e48_aeaf_78d31c7251d0 {
            get {
                return ResourceManager.GetString("b6f6088d-32fa-4e48-aeaf-78d31c7251d0", resourceCulture);
            }
        }
        internal static string b6fd410a_0d3f_475b_9657_a7efd9842b6d {
            get {
                return ResourceManager.GetString("b6fd410a-0d3f-475b-9657-a7efd9842b6d", resourceCulture);
            }
        }
        internal static string b6fedeb9_3a6e_430b_bd08_665ffa37bc5c {
            get {
                return ResourceManager.GetString("b6fedeb9-3a6e-430b-bd08-665ffa37bc5c", resourceCulture);
            }
        }
        internal static string b7048e1d_5e2c_4f3d_9d2f_3b5d745f9d7a {
            get {
                return ResourceManager.GetString("b7048e1d-5e2c-4f3d-9d2f-3b5d745f9d7a", resourceCulture);
            }
        }
        internal static string b707a571_b957_4e2b_9398_73e6fd3fc852 {
            get {
                return ResourceManager.GetString("b707a571-b957-4e2b-9398-73e6fd3fc852", resourceCulture);
            }
        }
        internal static string b70ab7ca_5661_45b0_a5ab_6ac21a7c9d06 {
            get {
                return ResourceManager.GetString("b70ab7ca-5661-45b0-a5ab-6ac21a7c9d06", resourceCulture);
            }
        }
        internal static string b70b8707_ebdb_45a4_b813_973f7c7fdac5 {
            get {
                return ResourceManager.GetString("b70b8707-ebdb-45a4-b813-973f7c7fdac5", resourceCulture);
            }
        }
        internal static string b7127429_33da_459e_8ec4_223bfec5846b {
            get {
                return ResourceManager.GetString("b7127429-33da-459e-8ec4-223bfec5846b", resourceCulture);
            }
        }
        internal static string b7157b15_a9ed_4f8a_befd_c5ec51c11f6b {
            get {
                return ResourceManager.GetString("b7157b15-a9ed-4f8a-befd-c5ec51c11f6b", resourceCulture);
            }
        }
        internal static string b7173253_6c3e_4597_abdc_a868f1ced531 {
            get {
                return ResourceManager.GetString("b7173253-6c3e-4597-abdc-a868f1ced531", resourceCulture);
            }
        }
        internal static string b7199ff0_d910_43f5_b847_258398abcf5f {
            get {
                return ResourceManager.GetString("b7199ff0-d910-43f5-b847-258398abcf5f", resourceCulture);
            }
        }
        internal static string b719af76_a162_4a8b_adc1_894558c71e78 {
            get {
                return ResourceManager.GetString("b719af76-a162-4a8b-adc1-894558c71e78", resourceCulture);
            }
        }
        internal static string b71d55a4_0a1c_471c_8ec8_8d3d4942607b {
            get {
                return ResourceManager.GetString("b71d55a4-0a1c-471c-8ec8-8d3d4942607b", resourceCulture);
            }
        }
        internal static string b72028c3_d44d_462f_ad7e_1454fbbe8d74 {
            get {
                return ResourceManager.GetString("b72028c3-d44d-462f-ad7e-1454fbbe8d74", resourceCulture);
            }
        }
        internal static string b72482af_7d37_4412_b84b_61bd38bafd81 {
            get {
                return ResourceManager.GetString("b72482af-7d37-4412-b84b-61bd38bafd81", resourceCulture);
            }
        }
        internal static string b733d5db_4be8_48a0_820f_1caf9a3c40f1 {
            get {
                return ResourceManager.GetString("b733d5db-4be8-48a0-820f-1caf9a3c40f1", resourceCulture);
            }
        }
        internal static string b744c2a1_ef39_4449_ba4e_f3b193b64386 {
            get {
                return ResourceManager.GetString("b744c2a1-ef39-4449-ba4e-f3b193b64386", resourceCulture);
            }
        }
        internal static string b7489e56_3780_4c8a_a6b0_a3fcd27be930 {
            get {
                return ResourceManager.GetString("b7489e56-3780-4c8a-a6b0-a3fcd27be930", resourceCulture);
            }
        }
        internal static string b75437fd_bd8b_4324_bf4e_35493aec9e34 {
            get {
                return ResourceManager.GetString("b75437fd-bd8b-4324-bf4e-35493aec9e34", resourceCulture);
            }
        }
        internal static string b755ed98_1fd3_4ffe_8a6f_6d063c0ba4c7 {
            get {
                return ResourceManager.GetString("b755ed98-1fd3-4ffe-8a6f-6d063c0ba4c7", resourceCulture);
            }
        }
        internal static string b75820ba_070b_44db_a26c_77f729d36542 {
            get {
                return ResourceManager.GetString("b75820ba-070b-44db-a26c-77f729d36542", resourceCulture);
            }
        }
        internal static string b758df67_6f0d_4df4_b0bc_a89b7473e20d {
            get {
                return ResourceManager.GetString("b758df67-6f0d-4df4-b0bc-a89b7473e20d", resourceCulture);
            }
        }
        internal static string b75ad1e6_0285_4abe_9137_6059d9666e18 {
            get {
                return ResourceManager.GetString("b75ad1e6-0285-4abe-9137-6059d9666e18", resourceCulture);
            }
        }
        internal static string b75b9a44_444e_4923_8a99_0d1ae06cdf0c {
            get {
                return ResourceManager.GetString("b75b9a44-444e-4923-8a99-0d1ae06cdf0c", resourceCulture);
            }
        }
        internal static string b75f1638_5d6a_4478_8e41_3943f3338ac7 {
            get {
                return ResourceManager.GetString("b75f1638-5d6a-4478-8e41-3943f3338ac7", resourceCulture);
            }
        }
        internal static string b7662dd1_2e73_4d8b_8b7c_21ebcc5c8202 {
            get {
                return ResourceManager.GetString("b7662dd1-2e73-4d8b-8b7c-21ebcc5c8202", resourceCulture);
            }
        }
        internal static string b790c2f4_b940_4d38_bdca_7865f9164757 {
            get {
                return ResourceManager.GetString("b790c2f4-b940-4d38-bdca-7865f9164757", resourceCulture);
            }
        }
        internal static string b7921b9f_70c9_43d5_ba7c_03d8d28df091 {
            get {
                return ResourceManager.GetString("b7921b9f-70c9-43d5-ba7c-03d8d28df091", resourceCulture);
            }
        }
        internal static string b797be44_0a6c_40a2_9bcb_9236fb9ca187 {
            get {
                return ResourceManager.GetString("b797be44-0a6c-40a2-9bcb-9236fb9ca187", resourceCulture);
            }
        }
        internal static string b79be5e7_6980_4edb_83db_40dfa5663884 {
            get {
                return ResourceManager.GetString("b79be5e7-6980-4edb-83db-40dfa5663884", resourceCulture);
            }
        }
        internal static string b7a2aade_6d20_4050_8d0e_d7d35d093141 {
            get {
                return ResourceManager.GetString("b7a2aade-6d20-4050-8d0e-d7d35d093141", resourceCulture);
            }
        }
        internal static string b7a8e881_b607_4712_bce8_acaafabe455f {
            get {
                return ResourceManager.GetString("b7a8e881-b607-4712-bce8-acaafabe455f", resourceCulture);
            }
        }
        internal static string b7a93364_1571_4c49_991a_d93d347d0378 {
            get {
                return ResourceManager.GetString("b7a93364-1571-4c49-991a-d93d347d0378", resourceCulture);
            }
        }
        internal static string b7a94f01_394b_46a9_b6d3_bed7eeaae476 {
            get {
                return ResourceManager.GetString("b7a94f01-394b-46a9-b6d3-bed7eeaae476", resourceCulture);
            }
        }
        internal static string b7aed1a5_cfe7_45bd_80f0_0a654088ec98 {
            get {
                return ResourceManager.GetString("b7aed1a5-cfe7-45bd-80f0-0a654088ec98", resourceCulture);
            }
        }
        internal static string b7b209f6_4a4f_4d68_8469_765143a53638 {
            get {
                return ResourceManager.GetString("b7b209f6-4a4f-4d68-8469-765143a53638", resourceCulture);
            }
        }
        internal static string b7b45a6e_8aa6_4aed_a21d_aedb17dbfde9 {
            get {
                return ResourceManager.GetString("b7b45a6e-8aa6-4aed-a21d-aedb17dbfde9", resourceCulture);
            }
        }
        internal static string b7bbed3a_b285_4244_8e72_ae3eff336816 {
            get {
                return ResourceManager.GetString("b7bbed3a-b285-4244-8e72-ae3eff336816", resourceCulture);
            }
        }
        internal static string b7c16808_c514_4de0_8a00_062e7079f0fe {
            get {
                return ResourceManager.GetString("b7c16808-c514-4de0-8a00-062e7079f0fe", resourceCulture);
            }
        }
        internal static string b7c4af67_aa45_488f_b5e9_396ffd93d05f {
            get {
                return ResourceManager.GetString("b7c4af67-aa45-488f-b5e9-396ffd93d05f", resourceCulture);
            }
        }
        internal static string b7c5fca8_3c04_4aa7_a494_b7dbf34ff799 {
            get {
                return ResourceManager.GetString("b7c5fca8-3c04-4aa7-a494-b7dbf34ff799", resourceCulture);
            }
        }
        internal static string b7c923bb_1b89_45f1_bf9d_7a6c0af7de70 {
            get {
                return ResourceManager.GetString("b7c923bb-1b89-45f1-bf9d-7a6c0af7de70", resourceCulture);
            }
        }
        internal static string b7cdb5c1_d3d0_4aa6_a81b_60d04ffccc26 {
            get {
                return ResourceManager.GetString("b7cdb5c1-d3d0-4aa6-a81b-60d04ffccc26", resourceCulture);
            }
        }
        internal static string b7d4b71d_e2c7_489e_a06b_4e5fb364724f {
            get {
                return ResourceManager.GetString("b7d4b71d-e2c7-489e-a06b-4e5fb364724f", resourceCulture);
            }
        }
        internal static string b7d738c6_dac8_4715_afe5_b229545586ec {
            get {
                return ResourceManager.GetString("b7d738c6-dac8-4715-afe5-b229545586ec", resourceCulture);
            }
        }
        internal static string b7d7d3b6_91a4_44a7_8358_d440e81ed9e8 {
            get {
                return ResourceManager.GetString("b7d7d3b6-91a4-44a7-8358-d440e81ed9e8", resourceCulture);
            }
        }
        internal static string b7ddd46e_5681_421c_9e90_e10b8bd470d9 {
            get {
                return ResourceManager.GetString("b7ddd46e-5681-421c-9e90-e10b8bd470d9", resourceCulture);
            }
        }
        internal static string b7e154f8_8e89_48ed_a9bb_c7111c40f423 {
            get {
                return ResourceManager.GetString("b7e154f8-8e89-48ed-a9bb-c7111c40f423", resourceCulture);
            }
        }
        internal static string b7e50d67_a178_4783_8754_b1d6d899fb1c {
            get {
                return ResourceManager.GetString("b7e50d67-a178-4783-8754-b1d6d899fb1c", resourceCulture);
            }
        }
        internal static string b7f3132b_4870_42ff_a91f_300f50f091f5 {
            get {
                return ResourceManager.GetString("b7f3132b-4870-42ff-a91f-300f50f091f5", resourceCulture);
            }
        }
        internal static string b7fa119f_f0a4_4040_8cff_d5e3132ffd30 {
            get {
                return ResourceManager.GetString("b7fa119f-f0a4-4040-8cff-d5e3132ffd30", resourceCulture);
            }
        }
        internal static string b7fae890_6bdd_48f3_82c4_debdf8d70c54 {
            get {
                return ResourceManager.GetString("b7fae890-6bdd-48f3-82c4-debdf8d70c54", resourceCulture);
            }
        }
        internal static string b8047e70_1a03_4337_bbbf_79378d04dc83 {
            get {
                return ResourceManager.GetString("b8047e70-1a03-4337-bbbf-79378d04dc83", resourceCulture);
            }
        }
        internal static string b805678b_c2c1_4a3a_ab35_57d0a7458435 {
            get {
                return ResourceManager.GetString("b805678b-c2c1-4a3a-ab35-57d0a7458435", resourceCulture);
            }
        }
        internal static string b805e9b4_d592_4405_a8a5_f289e8a47e53 {
            get {
                return ResourceManager.GetString("b805e9b4-d592-4405-a8a5-f289e8a47e53", resourceCulture);
            }
        }
        internal static string b80644e3_7b39_4e70_8f48_d15ea3497106 {
            get {
                return ResourceManager.GetString("b80644e3-7b39-4e70-8f48-d15ea3497106", resourceCulture);
            }
        }
        internal static string b81c1cd8_5850_4f13_bb05_0262b4a0745d {
            get {
                return ResourceManager.GetString("b81c1cd8-5850-4f13-bb05-0262b4a0745d", resourceCulture);
            }
        }
        internal static string b81f46fe_86af_4c59_8007_42cea27571b0 {
            get {
                return ResourceManager.GetString("b81f46fe-86af-4c59-8007-42cea27571b0", resourceCulture);
            }
        }
        internal static string b8226c95_67eb_4cb6_9873_984ba60c3675 {
            get {
                return ResourceManager.GetString("b8226c95-67eb-4cb6-9873-984ba60c3675", resourceCulture);
            }
        }
        internal static string b8230752_8d35_4608_8fd4_1feecc9370b8 {
            get {
                return ResourceManager.GetString("b8230752-8d35-4608-8fd4-1feecc9370b8", resourceCulture);
            }
        }
        internal static string b830513b_278d_41f4_8199_4ccece3e14a4 {
            get {
                return ResourceManager.GetString("b830513b-278d-41f4-8199-4ccece3e14a4", resourceCulture);
            }
        }
        internal static string b8386aac_6df7_498e_9892_1bb86a394f6c {
            get {
                return ResourceManager.GetString("b8386aac-6df7-498e-9892-1bb86a394f6c", resourceCulture);
            }
        }
        internal static string b83a8592_ee0c_43aa_8a28_9344ac60932b {
            get {
                return ResourceManager.GetString("b83a8592-ee0c-43aa-8a28-9344ac60932b", resourceCulture);
            }
        }
        internal static string b83e8569_5036_4f3f_a4df_4f5bd9013d9c {
            get {
                return ResourceManager.GetString("b83e8569-5036-4f3f-a4df-4f5bd9013d9c", resourceCulture);
            }
        }
        internal static string b83f8bd8_7e39_4a37_a991_cdaa6b00824a {
            get {
                return ResourceManager.GetString("b83f8bd8-7e39-4a37-a991-cdaa6b00824a", resourceCulture);
            }
        }
        internal static string b84f1dce_b84b_4555_82fe_794815ce47f3 {
            get {
                return ResourceManager.GetString("b84f1dce-b84b-4555-82fe-794815ce47f3", resourceCulture);
            }
        }
        internal static string b85038cd_ff1a_4390_b323_0b305cdee84e {
            get {
                return ResourceManager.GetString("b85038cd-ff1a-4390-b323-0b305cdee84e", resourceCulture);
            }
        }
        internal static string b850725d_74de_42e4_b5b4_2c4653470d6d {
            get {
                return ResourceManager.GetString("b850725d-74de-42e4-b5b4-2c4653470d6d", resourceCulture);
            }
        }
        internal static string b85aa495_fce0_4c3f_b7a3_234791898d67 {
            get {
                return ResourceManager.GetString("b85aa495-fce0-4c3f-b7a3-234791898d67", resourceCulture);
            }
        }
        internal static string b85c6a1e_93f3_4b4f_9330_11b43102b5fb {
            get {
                return ResourceManager.GetString("b85c6a1e-93f3-4b4f-9330-11b43102b5fb", resourceCulture);
            }
        }
        internal static string b85f9f6e_4924_4ca9_88e5_b7cb761ee61a {
            get {
                return ResourceManager.GetString("b85f9f6e-4924-4ca9-88e5-b7cb761ee61a", resourceCulture);
            }
        }
        internal static string b86a11da_7dd9_4990_8518_06af06082512 {
            get {
                return ResourceManager.GetString("b86a11da-7dd9-4990-8518-06af06082512", resourceCulture);
            }
        }
        internal static string b87959d6_a160_47b9_8ce4_6ce1754a269f {
            get {
                return ResourceManager.GetString("b87959d6-a160-47b9-8ce4-6ce1754a269f", resourceCulture);
            }
        }
        internal static string b879ebe7_7c6f_41ad_b6c4_f2812e07c8ac {
            get {
                return ResourceManager.GetString("b879ebe7-7c6f-41ad-b6c4-f2812e07c8ac", resourceCulture);
            }
        }
        internal static string b87b9aeb_5027_48e5_9113_a70eca1f7a88 {
            get {
                return ResourceManager.GetString("b87b9aeb-5027-48e5-9113-a70eca1f7a88", resourceCulture);
            }
        }
        internal static string b87cf743_cf9b_4c73_a9da_5af20575d51a {
            get {
                return ResourceManager.GetString("b87cf743-cf9b-4c73-a9da-5af20575d51a", resourceCulture);
            }
        }
        internal static string b87dae35_21c6_4487_8ef3_6adddf4de177 {
            get {
                return ResourceManager.GetString("b87dae35-21c6-4487-8ef3-6adddf4de177", resourceCulture);
            }
        }
        internal static string b88192c7_986f_4409_9cf6_e20208a5be49 {
            get {
                return ResourceManager.GetString("b88192c7-986f-4409-9cf6-e20208a5be49", resourceCulture);
            }
        }
        internal static string b8878b8b_c990_4371_a0cd_192fa5982bd3 {
            get {
                return ResourceManager.GetString("b8878b8b-c990-4371-a0cd-192fa5982bd3", resourceCulture);
            }
        }
        internal static string b88a78b7_2b8a_4c3b_9d1c_48a15920dda7 {
            get {
                return ResourceManager.GetString("b88a78b7-2b8a-4c3b-9d1c-48a15920dda7", resourceCulture);
            }
        }
        internal static string b88d9efe_893c_4c55_be04_d78f4162be27 {
            get {
                return ResourceManager.GetString("b88d9efe-893c-4c55-be04-d78f4162be27", resourceCulture);
            }
        }
        internal static string b892ea94_1ae5_4511_bd1e_85f155592384 {
            get {
                return ResourceManager.GetString("b892ea94-1ae5-4511-bd1e-85f155592384", resourceCulture);
            }
        }
        internal static string b897f8bf_168b_43d8_a420_e52ada60f207 {
            get {
                return ResourceManager.GetString("b897f8bf-168b-43d8-a420-e52ada60f207", resourceCulture);
            }
        }
        internal static string b8a26b37_6379_4134_91b0_a5fc84ee8697 {
            get {
                return ResourceManager.GetString("b8a26b37-6379-4134-91b0-a5fc84ee8697", resourceCulture);
            }
        }
        internal static string b8a96113_a745_4955_bcf7_af6f3ecd9668 {
            get {
                return ResourceManager.GetString("b8a96113-a745-4955-bcf7-af6f3ecd9668", resourceCulture);
            }
        }
        internal static string b8b12b7e_b315_4f1d_9f79_a86d73af1123 {
            get {
                return ResourceManager.GetString("b8b12b7e-b315-4f1d-9f79-a86d73af1123", resourceCulture);
            }
        }
        internal static string b8c2c67a_1ced_4baa_beb0_89888de71880 {
            get {
                return ResourceManager.GetString("b8c2c67a-1ced-4baa-beb0-89888de71880", resourceCulture);
            }
        }
        internal static string b8c33656_2036_4451_996b_a424aea9769e {
            get {
                return ResourceManager.GetString("b8c33656-2036-4451-996b-a424aea9769e", resourceCulture);
            }
        }
        internal static string b8c49c4d_e86b_4c33_9fa9_44efa8bf9112 {
            get {
                return ResourceManager.GetString("b8c49c4d-e86b-4c33-9fa9-44efa8bf9112", resourceCulture);
            }
        }
        internal static string b8c7f4cb_5b13_456d_8579_66edf0c6cc21 {
            get {
                return ResourceManager.GetString("b8c7f4cb-5b13-456d-8579-66edf0c6cc21", resourceCulture);
            }
        }
        internal static string b8d5a90b_6105_4f2b_8b53_6d792ddce93a {
            get {
                return ResourceManager.GetString("b8d5a90b-6105-4f2b-8b53-6d792ddce93a", resourceCulture);
            }
        }
        internal static string b8dd5ad5_4008_46df_a558_5c1cee25d607 {
            get {
                return ResourceManager.GetString("b8dd5ad5-4008-46df-a558-5c1cee25d607", resourceCulture);
            }
        }
        internal static string b8e98863_7d06_47c8_91fd_01616181cd35 {
            get {
                return ResourceManager.GetString("b8e98863-7d06-47c8-91fd-01616181cd35", resourceCulture);
            }
        }
        internal static string b8ef37fa_8c65_4d0e_91b8_2860147c257f {
            get {
                return ResourceManager.GetString("b8ef37fa-8c65-4d0e-91b8-2860147c257f", resourceCulture);
            }
        }
        internal static string b8fc6a54_3c48_43cc_b963_8f99b9c6b744 {
            get {
                return ResourceManager.GetString("b8fc6a54-3c48-43cc-b963-8f99b9c6b744", resourceCulture);
            }
        }
        internal static string b8feed99_5521_4347_961f_ac6a8a8728a1 {
            get {
                return ResourceManager.GetString("b8feed99-5521-4347-961f-ac6a8a8728a1", resourceCulture);
            }
        }
        internal static string b9047631_b52c_490d_91d1_4f288a176905 {
            get {
                return ResourceManager.GetString("b9047631-b52c-490d-91d1-4f288a176905", resourceCulture);
            }
        }
        internal static string b9081279_7287_40b0_8667_bec81e72b341 {
            get {
                return ResourceManager.GetString("b9081279-7287-40b0-8667-bec81e72b341", resourceCulture);
            }
        }
        internal static string b909e965_753c_4c19_830a_e66e284eecef {
            get {
                return ResourceManager.GetString("b909e965-753c-4c19-830a-e66e284eecef", resourceCulture);
            }
        }
        internal static string b9115e58_47f9_4959_9e87_2244a10aaf64 {
            get {
                return ResourceManager.GetString("b9115e58-47f9-4959-9e87-2244a10aaf64", resourceCulture);
            }
        }
        internal static string b9155003_1dc8_4841_af9b_28b0cd382131 {
            get {
                return ResourceManager.GetString("b9155003-1dc8-4841-af9b-28b0cd382131", resourceCulture);
            }
        }
        internal static string b9162255_93d4_426c_9318_edfc3ec9a97f {
            get {
                return ResourceManager.GetString("b9162255-93d4-426c-9318-edfc3ec9a97f", resourceCulture);
            }
        }
        internal static string b91af48c_b97b_4725_84f0_52a195e97967 {
            get {
                return ResourceManager.GetString("b91af48c-b97b-4725-84f0-52a195e97967", resourceCulture);
            }
        }
        internal static string b91eb1a6_b8bb_4ad1_875a_a5f1865be8b1 {
            get {
                return ResourceManager.GetString("b91eb1a6-b8bb-4ad1-875a-a5f1865be8b1", resourceCulture);
            }
        }
        internal static string b92c06c2_9091_40c7_8508_66fc1ccb9a2d {
            get {
                return ResourceManager.GetString("b92c06c2-9091-40c7-8508-66fc1ccb9a2d", resourceCulture);
            }
        }
        internal static string b92d02c8_67b5_4c03_a037_0d84fada18e6 {
            get {
                return ResourceManager.GetString("b92d02c8-67b5-4c03-a037-0d84fada18e6", resourceCulture);
            }
        }
        internal static string b940f04a_124b_41ef_ae14_50392ee639d2 {
            get {
                return ResourceManager.GetString("b940f04a-124b-41ef-ae14-50392ee639d2", resourceCulture);
            }
        }
        internal static string b945d2c6_2666_451f_9ce1_418f4e7edabb {
            get {
                return ResourceManager.GetString("b945d2c6-2666-451f-9ce1-418f4e7edabb", resourceCulture);
            }
        }
        internal static string b94b2153_11c4_4ed2_9f86_329367756bcd {
            get {
                return ResourceManager.GetString("b94b2153-11c4-4ed2-9f86-329367756bcd", resourceCulture);
            }
        }
        internal static string b9501882_25b4_4438_9d5f_9706727d48b2 {
            get {
                return ResourceManager.GetString("b9501882-25b4-4438-9d5f-9706727d48b2", resourceCulture);
            }
        }
        internal static string b953c060_454f_4982_9c23_e3357bbc92cd {
            get {
                return ResourceManager.GetString("b953c060-454f-4982-9c23-e3357bbc92cd", resourceCulture);
            }
        }
        internal static string b9550e68_92f8_4855_a4a6_9dc9e57f9925 {
            get {
                return ResourceManager.GetString("b9550e68-92f8-4855-a4a6-9dc9e57f9925", resourceCulture);
            }
        }
        internal static string b95d30bf_13f2_4f29_9d8b_eb0a22f3b44e {
            get {
                return ResourceManager.GetString("b95d30bf-13f2-4f29-9d8b-eb0a22f3b44e", resourceCulture);
            }
        }
        internal static string b95f3909_a0f6_440e_ab89_61a1907c57f3 {
            get {
                return ResourceManager.GetString("b95f3909-a0f6-440e-ab89-61a1907c57f3", resourceCulture);
            }
        }
        internal static string b95f6e7e_7b9f_45c2_bb5a_2b657c3e170a {
            get {
                return ResourceManager.GetString("b95f6e7e-7b9f-45c2-bb5a-2b657c3e170a", resourceCulture);
            }
        }
        internal static string b9649f63_9ddb_435e_a23a_c937a993cd57 {
            get {
                return ResourceManager.GetString("b9649f63-9ddb-435e-a23a-c937a993cd57", resourceCulture);
            }
        }
        internal static string b9694d19_f110_4b47_9d1b_cbf8933e64af {
            get {
                return ResourceManager.GetString("b9694d19-f110-4b47-9d1b-cbf8933e64af", resourceCulture);
            }
        }
        internal static string b9730634_55a6_4baa_8951_5b80d9566b4e {
            get {
                return ResourceManager.GetString("b9730634-55a6-4baa-8951-5b80d9566b4e", resourceCulture);
            }
        }
        internal static string b977b916_c1ec_4e2a_bcf0_7b792d1fbd06 {
            get {
                return ResourceManager.GetString("b977b916-c1ec-4e2a-bcf0-7b792d1fbd06", resourceCulture);
            }
        }
        internal static string b981d4c5_842c_4d57_a091_09075bff62f2 {
            get {
                return ResourceManager.GetString("b981d4c5-842c-4d57-a091-09075bff62f2", resourceCulture);
            }
        }
        internal static string b986547d_03b4_40ae_b1ca_1b0b2f3725db {
            get {
                return ResourceManager.GetString("b986547d-03b4-40ae-b1ca-1b0b2f3725db", resourceCulture);
            }
        }
        internal static string b98da696_196a_4e99_8a88_5f33299b939c {
            get {
                return ResourceManager.GetString("b98da696-196a-4e99-8a88-5f33299b939c", resourceCulture);
            }
        }
        internal static string b99d7574_4614_456a_aeee_84319ce94fc4 {
            get {
                return ResourceManager.GetString("b99d7574-4614-456a-aeee-84319ce94fc4", resourceCulture);
            }
        }
        internal static string b9a0737b_beec_4967_9fb8_05d14c22fe54 {
            get {
                return ResourceManager.GetString("b9a0737b-beec-4967-9fb8-05d14c22fe54", resourceCulture);
            }
        }
        internal static string b9a1cda2_3c9c_458b_b0fb_94abe01b74dd {
            get {
                return ResourceManager.GetString("b9a1cda2-3c9c-458b-b0fb-94abe01b74dd", resourceCulture);
            }
        }
        internal static string b9a32c1f_c477_4c1f_9fec_10f0cfbdbd26 {
            get {
                return ResourceManager.GetString("b9a32c1f-c477-4c1f-9fec-10f0cfbdbd26", resourceCulture);
            }
        }
    }
}
