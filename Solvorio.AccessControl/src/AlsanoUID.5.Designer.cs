namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _10b8ea9c_7e21_47ed_8182_baae05860014 {
            get {
                return ResourceManager.GetString("10b8ea9c-7e21-47ed-8182-baae05860014", resourceCulture);
            }
        }
        
        internal static string _10bb4fce_050e_46a7_ab21_9872e952289e {
            get {
                return ResourceManager.GetString("10bb4fce-050e-46a7-ab21-9872e952289e", resourceCulture);
            }
        }
        
        internal static string _10c1727d_c0c1_49aa_987d_de3a9e61eeca {
            get {
                return ResourceManager.GetString("10c1727d-c0c1-49aa-987d-de3a9e61eeca", resourceCulture);
            }
        }
        
        internal static string _10c832c6_92a2_42af_9c6b_aa2cc2d2981a {
            get {
                return ResourceManager.GetString("10c832c6-92a2-42af-9c6b-aa2cc2d2981a", resourceCulture);
            }
        }
        
        internal static string _10cc4ee6_3c43_4a3d_ae26_f33382e58d56 {
            get {
                return ResourceManager.GetString("10cc4ee6-3c43-4a3d-ae26-f33382e58d56", resourceCulture);
            }
        }
        
        internal static string _10d61175_5963_400e_8e75_1a342aa6bce7 {
            get {
                return ResourceManager.GetString("10d61175-5963-400e-8e75-1a342aa6bce7", resourceCulture);
            }
        }
        
        internal static string _10db136b_e2de_47d5_85d4_bd219e46cce0 {
            get {
                return ResourceManager.GetString("10db136b-e2de-47d5-85d4-bd219e46cce0", resourceCulture);
            }
        }
        
        internal static string _10df6f07_dff8_4a89_b68b_f097386e6c53 {
            get {
                return ResourceManager.GetString("10df6f07-dff8-4a89-b68b-f097386e6c53", resourceCulture);
            }
        }
        
        internal static string _10e2e243_0526_43fb_900a_11f331a53ffb {
            get {
                return ResourceManager.GetString("10e2e243-0526-43fb-900a-11f331a53ffb", resourceCulture);
            }
        }
        
        internal static string _10e607fd_477a_424f_a737_e5eef11f012d {
            get {
                return ResourceManager.GetString("10e607fd-477a-424f-a737-e5eef11f012d", resourceCulture);
            }
        }
        
        internal static string _10e7e77d_82ac_4cde_871d_c901439941a4 {
            get {
                return ResourceManager.GetString("10e7e77d-82ac-4cde-871d-c901439941a4", resourceCulture);
            }
        }
        
        internal static string _10eaed84_4e68_4152_9c62_cf50ba96e7a6 {
            get {
                return ResourceManager.GetString("10eaed84-4e68-4152-9c62-cf50ba96e7a6", resourceCulture);
            }
        }
        
        internal static string _10f4fc44_27bd_4d0d_9493_950c53772a2a {
            get {
                return ResourceManager.GetString("10f4fc44-27bd-4d0d-9493-950c53772a2a", resourceCulture);
            }
        }
        
        internal static string _10f50b7b_fb18_4aa7_866a_eb03c05bfb06 {
            get {
                return ResourceManager.GetString("10f50b7b-fb18-4aa7-866a-eb03c05bfb06", resourceCulture);
            }
        }
        
        internal static string _10f72843_3bad_499e_9802_3bf7ac5e3f3e {
            get {
                return ResourceManager.GetString("10f72843-3bad-499e-9802-3bf7ac5e3f3e", resourceCulture);
            }
        }
        
        internal static string _10f8a717_a9e7_40fe_97fd_1d270604242e {
            get {
                return ResourceManager.GetString("10f8a717-a9e7-40fe-97fd-1d270604242e", resourceCulture);
            }
        }
        
        internal static string _1106a316_eb40_4f69_85f1_49b039388fdb {
            get {
                return ResourceManager.GetString("1106a316-eb40-4f69-85f1-49b039388fdb", resourceCulture);
            }
        }
        
        internal static string _110ae4a4_d562_4617_a11a_4a74a15ec02a {
            get {
                return ResourceManager.GetString("110ae4a4-d562-4617-a11a-4a74a15ec02a", resourceCulture);
            }
        }
        
        internal static string _110c01d9_8c20_41cd_919a_c4751fd0f279 {
            get {
                return ResourceManager.GetString("110c01d9-8c20-41cd-919a-c4751fd0f279", resourceCulture);
            }
        }
        
        internal static string _11111111_1111_1111_1111_111111111111 {
            get {
                return ResourceManager.GetString("11111111-1111-1111-1111-111111111111", resourceCulture);
            }
        }
        
        internal static string _11111111_1111_1111_1111_111111111112 {
            get {
                return ResourceManager.GetString("11111111-1111-1111-1111-111111111112", resourceCulture);
            }
        }
        
        internal static string _1118aa54_ee78_4ff9_91aa_437a0537721d {
            get {
                return ResourceManager.GetString("1118aa54-ee78-4ff9-91aa-437a0537721d", resourceCulture);
            }
        }
        
        internal static string _112745b2_428a_44cb_a3a4_a74a0c64a870 {
            get {
                return ResourceManager.GetString("112745b2-428a-44cb-a3a4-a74a0c64a870", resourceCulture);
            }
        }
        
        internal static string _11297a89_bfcb_4547_b806_daebdff83091 {
            get {
                return ResourceManager.GetString("11297a89-bfcb-4547-b806-daebdff83091", resourceCulture);
            }
        }
        
        internal static string _112d83e2_363e_410b_8a9e_de532e08fd97 {
            get {
                return ResourceManager.GetString("112d83e2-363e-410b-8a9e-de532e08fd97", resourceCulture);
            }
        }
        
        internal static string _1130f21d_ebd6_42a5_b738_43acc748c65a {
            get {
                return ResourceManager.GetString("1130f21d-ebd6-42a5-b738-43acc748c65a", resourceCulture);
            }
        }
        
        internal static string _1133e406_1d73_4805_b5f1_327d8f8a1582 {
            get {
                return ResourceManager.GetString("1133e406-1d73-4805-b5f1-327d8f8a1582", resourceCulture);
            }
        }
        
        internal static string _1133fe3c_b2da_43a9_9583_0f94df9eef09 {
            get {
                return ResourceManager.GetString("1133fe3c-b2da-43a9-9583-0f94df9eef09", resourceCulture);
            }
        }
        
        internal static string _113da47d_998a_47f6_8177_aa9a25679879 {
            get {
                return ResourceManager.GetString("113da47d-998a-47f6-8177-aa9a25679879", resourceCulture);
            }
        }
        
        internal static string _1143430b_8e6e_4ce5_9f33_543c4df16bec {
            get {
                return ResourceManager.GetString("1143430b-8e6e-4ce5-9f33-543c4df16bec", resourceCulture);
            }
        }
        
        internal static string _115564c5_9771_4fa1_a24f_0c4dec99e009 {
            get {
                return ResourceManager.GetString("115564c5-9771-4fa1-a24f-0c4dec99e009", resourceCulture);
            }
        }
        
        internal static string _115c6b9f_a4f4_409f_a22a_52defaf15462 {
            get {
                return ResourceManager.GetString("115c6b9f-a4f4-409f-a22a-52defaf15462", resourceCulture);
            }
        }
        
        internal static string _11638955_b02e_4601_9630_756b79cbd21d {
            get {
                return ResourceManager.GetString("11638955-b02e-4601-9630-756b79cbd21d", resourceCulture);
            }
        }
        
        internal static string _1166e298_aedd_4392_833b_00537c9d7ae3 {
            get {
                return ResourceManager.GetString("1166e298-aedd-4392-833b-00537c9d7ae3", resourceCulture);
            }
        }
        
        internal static string _116fe1d0_6036_4214_ac3e_bd7f41733d2a {
            get {
                return ResourceManager.GetString("116fe1d0-6036-4214-ac3e-bd7f41733d2a", resourceCulture);
            }
        }
        
        internal static string _1170ed3c_c839_462f_8104_fe46df616150 {
            get {
                return ResourceManager.GetString("1170ed3c-c839-462f-8104-fe46df616150", resourceCulture);
            }
        }
        
        internal static string _117725ba_c995_4d6b_ba32_9bddf2ac065b {
            get {
                return ResourceManager.GetString("117725ba-c995-4d6b-ba32-9bddf2ac065b", resourceCulture);
            }
        }
        
        internal static string _117c5f75_e6c6_4a5c_951b_fa12bcfe6bcd {
            get {
                return ResourceManager.GetString("117c5f75-e6c6-4a5c-951b-fa12bcfe6bcd", resourceCulture);
            }
        }
        
        internal static string _11839803_0778_47c4_bbdd_b6577003330f {
            get {
                return ResourceManager.GetString("11839803-0778-47c4-bbdd-b6577003330f", resourceCulture);
            }
        }
        
        internal static string _11878187_b734_414c_8ed7_4e25364f14b5 {
            get {
                return ResourceManager.GetString("11878187-b734-414c-8ed7-4e25364f14b5", resourceCulture);
            }
        }
        
        internal static string _118aa811_251c_4a3d_a138_6c380f8a91b0 {
            get {
                return ResourceManager.GetString("118aa811-251c-4a3d-a138-6c380f8a91b0", resourceCulture);
            }
        }
        
        internal static string _11a35ad8_c010_46cb_9ad0_5ae736ac7f20 {
            get {
                return ResourceManager.GetString("11a35ad8-c010-46cb-9ad0-5ae736ac7f20", resourceCulture);
            }
        }
        
        internal static string _11a56fd7_aef1_4cef_99af_e90e71cec063 {
            get {
                return ResourceManager.GetString("11a56fd7-aef1-4cef-99af-e90e71cec063", resourceCulture);
            }
        }
        
        internal static string _11b1b393_340a_461d_9cad_62bf428c9d15 {
            get {
                return ResourceManager.GetString("11b1b393-340a-461d-9cad-62bf428c9d15", resourceCulture);
            }
        }
        
        internal static string _11b81946_f51b_41c7_bbee_de455fcef9fb {
            get {
                return ResourceManager.GetString("11b81946-f51b-41c7-bbee-de455fcef9fb", resourceCulture);
            }
        }
        
        internal static string _11c1ef32_116d_4c6d_81b3_001187de970c {
            get {
                return ResourceManager.GetString("11c1ef32-116d-4c6d-81b3-001187de970c", resourceCulture);
            }
        }
        
        internal static string _11c68397_9aa1_430f_a4ba_275709d2b455 {
            get {
                return ResourceManager.GetString("11c68397-9aa1-430f-a4ba-275709d2b455", resourceCulture);
            }
        }
        
        internal static string _11c6879e_482f_4660_89ec_75f415e52eed {
            get {
                return ResourceManager.GetString("11c6879e-482f-4660-89ec-75f415e52eed", resourceCulture);
            }
        }
        
        internal static string _11c7fc14_5605_4bb2_bfb3_0b5a62bb6354 {
            get {
                return ResourceManager.GetString("11c7fc14-5605-4bb2-bfb3-0b5a62bb6354", resourceCulture);
            }
        }
        
        internal static string _11c9028b_0f7d_4e6e_8ee8_7f9f00a83cb5 {
            get {
                return ResourceManager.GetString("11c9028b-0f7d-4e6e-8ee8-7f9f00a83cb5", resourceCulture);
            }
        }
        
        internal static string _11c9f326_2fde_4892_bba6_7a40d475db1b {
            get {
                return ResourceManager.GetString("11c9f326-2fde-4892-bba6-7a40d475db1b", resourceCulture);
            }
        }
        
        internal static string _11cd8115_a797_447f_b190_4ce6cf85d3d1 {
            get {
                return ResourceManager.GetString("11cd8115-a797-447f-b190-4ce6cf85d3d1", resourceCulture);
            }
        }
        
        internal static string _11d47bf5_1c7e_498d_9c8d_8aae37c6ad37 {
            get {
                return ResourceManager.GetString("11d47bf5-1c7e-498d-9c8d-8aae37c6ad37", resourceCulture);
            }
        }
        
        internal static string _11d48670_d04e_4660_a0a1_6c7feddbc373 {
            get {
                return ResourceManager.GetString("11d48670-d04e-4660-a0a1-6c7feddbc373", resourceCulture);
            }
        }
        
        internal static string _11d613cb_3468_4128_8e53_ed1255c11a66 {
            get {
                return ResourceManager.GetString("11d613cb-3468-4128-8e53-ed1255c11a66", resourceCulture);
            }
        }
        
        internal static string _11f58afb_c402_4082_a31c_d65c75090a06 {
            get {
                return ResourceManager.GetString("11f58afb-c402-4082-a31c-d65c75090a06", resourceCulture);
            }
        }
        
        internal static string _11f60804_bedf_4461_bf4a_fbb682c749a1 {
            get {
                return ResourceManager.GetString("11f60804-bedf-4461-bf4a-fbb682c749a1", resourceCulture);
            }
        }
        
        internal static string _11f91a16_4a2b_4630_885b_1f4de989f736 {
            get {
                return ResourceManager.GetString("11f91a16-4a2b-4630-885b-1f4de989f736", resourceCulture);
            }
        }
        
        internal static string _120801de_3bc0_4a50_b5bd_f872c06fcdc7 {
            get {
                return ResourceManager.GetString("120801de-3bc0-4a50-b5bd-f872c06fcdc7", resourceCulture);
            }
        }
        
        internal static string _120c8262_906d_495e_96f1_954131f6da22 {
            get {
                return ResourceManager.GetString("120c8262-906d-495e-96f1-954131f6da22", resourceCulture);
            }
        }
        
        internal static string _120cef1e_88de_4df5_af0c_30282b74ba99 {
            get {
                return ResourceManager.GetString("120cef1e-88de-4df5-af0c-30282b74ba99", resourceCulture);
            }
        }
        
        internal static string _120e4242_1d3c_4afe_a5bf_9a40967f0391 {
            get {
                return ResourceManager.GetString("120e4242-1d3c-4afe-a5bf-9a40967f0391", resourceCulture);
            }
        }
        
        internal static string _12160372_e7c4_4cf3_b3ff_da9f56e2e631 {
            get {
                return ResourceManager.GetString("12160372-e7c4-4cf3-b3ff-da9f56e2e631", resourceCulture);
            }
        }
        
        internal static string _1217390e_3933_4342_b897_4b477c85413e {
            get {
                return ResourceManager.GetString("1217390e-3933-4342-b897-4b477c85413e", resourceCulture);
            }
        }
        
        internal static string _121bf439_debf_41f1_962a_f242771dd895 {
            get {
                return ResourceManager.GetString("121bf439-debf-41f1-962a-f242771dd895", resourceCulture);
            }
        }
        
        internal static string _121d5667_482a_42a7_bd03_017f64a40748 {
            get {
                return ResourceManager.GetString("121d5667-482a-42a7-bd03-017f64a40748", resourceCulture);
            }
        }
        
        internal static string _121ecfe6_581c_45c6_a59d_9b06889cefd6 {
            get {
                return ResourceManager.GetString("121ecfe6-581c-45c6-a59d-9b06889cefd6", resourceCulture);
            }
        }
        
        internal static string _122b2661_59e9_4f6d_82a6_6c1a8afaa70c {
            get {
                return ResourceManager.GetString("122b2661-59e9-4f6d-82a6-6c1a8afaa70c", resourceCulture);
            }
        }
        
        internal static string _122f8835_fc4a_4aac_9cdc_dca6f7d784f7 {
            get {
                return ResourceManager.GetString("122f8835-fc4a-4aac-9cdc-dca6f7d784f7", resourceCulture);
            }
        }
        
        internal static string _12302ec9_0ab9_482e_bbb5_0ed71011ef76 {
            get {
                return ResourceManager.GetString("12302ec9-0ab9-482e-bbb5-0ed71011ef76", resourceCulture);
            }
        }
        
        internal static string _123072b4_85cf_4f10_a71e_3d6a5b445ee7 {
            get {
                return ResourceManager.GetString("123072b4-85cf-4f10-a71e-3d6a5b445ee7", resourceCulture);
            }
        }
        
        internal static string _1232ac18_011d_4182_8a1d_6478988b9ffa {
            get {
                return ResourceManager.GetString("1232ac18-011d-4182-8a1d-6478988b9ffa", resourceCulture);
            }
        }
        
        internal static string _12358646_6124_4465_80bc_6a24fcfee889 {
            get {
                return ResourceManager.GetString("12358646-6124-4465-80bc-6a24fcfee889", resourceCulture);
            }
        }
        
        internal static string _12421ef7_a518_4b96_81bf_51e8e49157ed {
            get {
                return ResourceManager.GetString("12421ef7-a518-4b96-81bf-51e8e49157ed", resourceCulture);
            }
        }
        
        internal static string _1244af5a_12f7_4d41_835f_23ead8f16c2c {
            get {
                return ResourceManager.GetString("1244af5a-12f7-4d41-835f-23ead8f16c2c", resourceCulture);
            }
        }
        
        internal static string _12534347_c139_4082_998f_deb9f06cff17 {
            get {
                return ResourceManager.GetString("12534347-c139-4082-998f-deb9f06cff17", resourceCulture);
            }
        }
        
        internal static string _125609b1_8a34_4454_ae8c_1bc9a87984f9 {
            get {
                return ResourceManager.GetString("125609b1-8a34-4454-ae8c-1bc9a87984f9", resourceCulture);
            }
        }
        
        internal static string _125a62c1_19a4_4e92_97f5_2477669dd44c {
            get {
                return ResourceManager.GetString("125a62c1-19a4-4e92-97f5-2477669dd44c", resourceCulture);
            }
        }
        
        internal static string _125d5de8_f7d1_4ef6_8963_c21489153736 {
            get {
                return ResourceManager.GetString("125d5de8-f7d1-4ef6-8963-c21489153736", resourceCulture);
            }
        }
        
        internal static string _125dba2b_1ffd_4104_afd1_000186e110f7 {
            get {
                return ResourceManager.GetString("125dba2b-1ffd-4104-afd1-000186e110f7", resourceCulture);
            }
        }
        
        internal static string _1260c3bf_bfad_4e3a_bcbd_6eae28145019 {
            get {
                return ResourceManager.GetString("1260c3bf-bfad-4e3a-bcbd-6eae28145019", resourceCulture);
            }
        }
        
        internal static string _12675112_5e45_4e87_aee3_d6c4d2556e84 {
            get {
                return ResourceManager.GetString("12675112-5e45-4e87-aee3-d6c4d2556e84", resourceCulture);
            }
        }
        
        internal static string _1267cf78_8236_4694_8600_97216ac07e55 {
            get {
                return ResourceManager.GetString("1267cf78-8236-4694-8600-97216ac07e55", resourceCulture);
            }
        }
        
        internal static string _1269871f_8fd4_41c6_b763_c15de199fb90 {
            get {
                return ResourceManager.GetString("1269871f-8fd4-41c6-b763-c15de199fb90", resourceCulture);
            }
        }
        
        internal static string _126eeed5_1a1d_4f41_b6d0_2b87f3bb03fc {
            get {
                return ResourceManager.GetString("126eeed5-1a1d-4f41-b6d0-2b87f3bb03fc", resourceCulture);
            }
        }
        
        internal static string _12755564_bbb5_4b43_bd41_8ecdfd27c1c3 {
            get {
                return ResourceManager.GetString("12755564-bbb5-4b43-bd41-8ecdfd27c1c3", resourceCulture);
            }
        }
        
        internal static string _127a7a88_61b2_4190_8df8_362a9c3d50f7 {
            get {
                return ResourceManager.GetString("127a7a88-61b2-4190-8df8-362a9c3d50f7", resourceCulture);
            }
        }
        
        internal static string _127bb176_f3f9_423b_9fc0_a4b0aa9a3839 {
            get {
                return ResourceManager.GetString("127bb176-f3f9-423b-9fc0-a4b0aa9a3839", resourceCulture);
            }
        }
        
        internal static string _127c50ee_55c2_4225_8d55_96cd7c23f2a5 {
            get {
                return ResourceManager.GetString("127c50ee-55c2-4225-8d55-96cd7c23f2a5", resourceCulture);
            }
        }
        
        internal static string _12804f6c_78d4_4b37_b4f8_fd956e405ca1 {
            get {
                return ResourceManager.GetString("12804f6c-78d4-4b37-b4f8-fd956e405ca1", resourceCulture);
            }
        }
        
        internal static string _128832af_d77e_494c_8cc6_7c0e1b1030eb {
            get {
                return ResourceManager.GetString("128832af-d77e-494c-8cc6-7c0e1b1030eb", resourceCulture);
            }
        }
        
        internal static string _128f2a6d_b14b_46cf_9f15_9b5cd0e06c9d {
            get {
                return ResourceManager.GetString("128f2a6d-b14b-46cf-9f15-9b5cd0e06c9d", resourceCulture);
            }
        }
        
        internal static string _1290e7d5_60a0_4bc1_84fd_93016b286af2 {
            get {
                return ResourceManager.GetString("1290e7d5-60a0-4bc1-84fd-93016b286af2", resourceCulture);
            }
        }
        
        internal static string _12a161ff_0816_4c2b_9e51_5acb19ef4755 {
            get {
                return ResourceManager.GetString("12a161ff-0816-4c2b-9e51-5acb19ef4755", resourceCulture);
            }
        }
        
        internal static string _12a5a083_8857_41b8_aebe_c7cb8a94cb52 {
            get {
                return ResourceManager.GetString("12a5a083-8857-41b8-aebe-c7cb8a94cb52", resourceCulture);
            }
        }
        
        internal static string _12b03537_e993_42d9_86d8_0dec68446ebf {
            get {
                return ResourceManager.GetString("12b03537-e993-42d9-86d8-0dec68446ebf", resourceCulture);
            }
        }
        
        internal static string _12b09193_9de1_42ec_8044_0ead4cdf7912 {
            get {
                return ResourceManager.GetString("12b09193-9de1-42ec-8044-0ead4cdf7912", resourceCulture);
            }
        }
        
        internal static string _12b1edf2_dfa8_4d59_9ad6_25f610724435 {
            get {
                return ResourceManager.GetString("12b1edf2-dfa8-4d59-9ad6-25f610724435", resourceCulture);
            }
        }
        
        internal static string _12c22cb8_ee66_42ad_b63d_0a1ced14113d {
            get {
                return ResourceManager.GetString("12c22cb8-ee66-42ad-b63d-0a1ced14113d", resourceCulture);
            }
        }
        
        internal static string _12d31630_fa7e_4946_af1e_a2fd4b2a1de8 {
            get {
                return ResourceManager.GetString("12d31630-fa7e-4946-af1e-a2fd4b2a1de8", resourceCulture);
            }
        }
        
        internal static string _12d83431_2c92_4f04_81c6_df1fb82d7a31 {
            get {
                return ResourceManager.GetString("12d83431-2c92-4f04-81c6-df1fb82d7a31", resourceCulture);
            }
        }
        
        internal static string _12d9aef7_9e82_4203_9d79_c21729279dce {
            get {
                return ResourceManager.GetString("12d9aef7-9e82-4203-9d79-c21729279dce", resourceCulture);
            }
        }
        
        internal static string _12df2790_8741_4c05_b229_f2e089845b53 {
            get {
                return ResourceManager.GetString("12df2790-8741-4c05-b229-f2e089845b53", resourceCulture);
            }
        }
        
        internal static string _12e2b559_2fb1_4b6b_b582_0610b8349373 {
            get {
                return ResourceManager.GetString("12e2b559-2fb1-4b6b-b582-0610b8349373", resourceCulture);
            }
        }
        
        internal static string _12e7643a_fd7b_4eb4_bd8b_4920ee47a884 {
            get {
                return ResourceManager.GetString("12e7643a-fd7b-4eb4-bd8b-4920ee47a884", resourceCulture);
            }
        }
        
        internal static string _12e7efae_a92e_4438_84ff_1c0bad197e11 {
            get {
                return ResourceManager.GetString("12e7efae-a92e-4438-84ff-1c0bad197e11", resourceCulture);
            }
        }
        
        internal static string _12ece143_124b_440f_b3d8_a8b52bee209c {
            get {
                return ResourceManager.GetString("12ece143-124b-440f-b3d8-a8b52bee209c", resourceCulture);
            }
        }
        
        internal static string _12f198e8_f7a3_4ca1_aac6_9dc44d3958bc {
            get {
                return ResourceManager.GetString("12f198e8-f7a3-4ca1-aac6-9dc44d3958bc", resourceCulture);
            }
        }
        
        internal static string _12f19f0f_4b8e_4a6e_849b_8d4c5cef812f {
            get {
                return ResourceManager.GetString("12f19f0f-4b8e-4a6e-849b-8d4c5cef812f", resourceCulture);
            }
        }
        
        internal static string _12fc41ff_81d0_4369_9c4b_3ade44a67fb7 {
            get {
                return ResourceManager.GetString("12fc41ff-81d0-4369-9c4b-3ade44a67fb7", resourceCulture);
            }
        }
        
        internal static string _130460e4_82c9_4456_836b_f0d589d48574 {
            get {
                return ResourceManager.GetString("130460e4-82c9-4456-836b-f0d589d48574", resourceCulture);
            }
        }
        
        internal static string _13076f65_f5dd_469e_a364_0d5dafcf9925 {
            get {
                return ResourceManager.GetString("13076f65-f5dd-469e-a364-0d5dafcf9925", resourceCulture);
            }
        }
        
        internal static string _130cadd5_c276_4d9d_b058_ecbe21db31f8 {
            get {
                return ResourceManager.GetString("130cadd5-c276-4d9d-b058-ecbe21db31f8", resourceCulture);
            }
        }
        
        internal static string _130dce16_bcd6_448e_aa6c_0f453254d137 {
            get {
                return ResourceManager.GetString("130dce16-bcd6-448e-aa6c-0f453254d137", resourceCulture);
            }
        }
        
        internal static string _130e01c0_1493_4669_8db7_85728fd93e85 {
            get {
                return ResourceManager.GetString("130e01c0-1493-4669-8db7-85728fd93e85", resourceCulture);
            }
        }
        
        internal static string _131efd92_3a91_4f92_85e4_17816cafe041 {
            get {
                return ResourceManager.GetString("131efd92-3a91-4f92-85e4-17816cafe041", resourceCulture);
            }
        }
        
        internal static string _132325b2_a31f_4f90_a67f_07efc06bf534 {
            get {
                return ResourceManager.GetString("132325b2-a31f-4f90-a67f-07efc06bf534", resourceCulture);
            }
        }
        
        internal static string _132a2ca3_1625_4363_bc4e_b57e87e29093 {
            get {
                return ResourceManager.GetString("132a2ca3-1625-4363-bc4e-b57e87e29093", resourceCulture);
            }
        }
        
        internal static string _132cd6f7_474a_49f8_94fc_b2b6c8d407f9 {
            get {
                return ResourceManager.GetString("132cd6f7-474a-49f8-94fc-b2b6c8d407f9", resourceCulture);
            }
        }
        
        internal static string _1330d482_0a86_4ee9_bdd5_5b9df4bd6997 {
            get {
                return ResourceManager.GetString("1330d482-0a86-4ee9-bdd5-5b9df4bd6997", resourceCulture);
            }
        }
        
        internal static string _13436622_7baa_461d_b828_ba43b2164787 {
            get {
                return ResourceManager.GetString("13436622-7baa-461d-b828-ba43b2164787", resourceCulture);
            }
        }
        
        internal static string _135416f8_d586_4bf2_ae84_7fc167157fb0 {
            get {
                return ResourceManager.GetString("135416f8-d586-4bf2-ae84-7fc167157fb0", resourceCulture);
            }
        }
        
        internal static string _135448f1_5a36_489c_b693_1f862c885acf {
            get {
                return ResourceManager.GetString("135448f1-5a36-489c-b693-1f862c885acf", resourceCulture);
            }
        }
        
        internal static string _1355739e_470e_432c_ac54_5409f5fd1ee4 {
            get {
                return ResourceManager.GetString("1355739e-470e-432c-ac54-5409f5fd1ee4", resourceCulture);
            }
        }
        
        internal static string _13580ad5_707e_4d2f_b858_e1160869aa06 {
            get {
                return ResourceManager.GetString("13580ad5-707e-4d2f-b858-e1160869aa06", resourceCulture);
            }
        }
        
        internal static string _135ab413_aa1f_4749_932a_d72658be619a {
            get {
                return ResourceManager.GetString("135ab413-aa1f-4749-932a-d72658be619a", resourceCulture);
            }
        }
        
        internal static string _135bd03c_7cc5_4f8f_a465_283cd2e283fa {
            get {
                return ResourceManager.GetString("135bd03c-7cc5-4f8f-a465-283cd2e283fa", resourceCulture);
            }
        }
        
        internal static string _135ca6a1_9611_4d75_ad5c_0792c89d1613 {
            get {
                return ResourceManager.GetString("135ca6a1-9611-4d75-ad5c-0792c89d1613", resourceCulture);
            }
        }
        
        internal static string _135cfcca_92e8_42fc_bd27_3b2d5b1c77d0 {
            get {
                return ResourceManager.GetString("135cfcca-92e8-42fc-bd27-3b2d5b1c77d0", resourceCulture);
            }
        }
        
        internal static string _135dff95_8007_47cc_824d_651157343b5c {
            get {
                return ResourceManager.GetString("135dff95-8007-47cc-824d-651157343b5c", resourceCulture);
            }
        }
        
        internal static string _137052c1_35d9_46cb_b00b_48c33a79d8df {
            get {
                return ResourceManager.GetString("137052c1-35d9-46cb-b00b-48c33a79d8df", resourceCulture);
            }
        }
        
        internal static string _1372fc7f_6be0_4e41_8b07_0b9e91662d56 {
            get {
                return ResourceManager.GetString("1372fc7f-6be0-4e41-8b07-0b9e91662d56", resourceCulture);
            }
        }
        
        internal static string _137ad15a_b654_4335_b403_921626927fe6 {
            get {
                return ResourceManager.GetString("137ad15a-b654-4335-b403-921626927fe6", resourceCulture);
            }
        }
        
        internal static string _137b0346_a6c2_40a2_a0b8_53783e39c4c5 {
            get {
                return ResourceManager.GetString("137b0346-a6c2-40a2-a0b8-53783e39c4c5", resourceCulture);
            }
        }
        
        internal static string _1381bf39_6ba6_4b29_b2c2_0759f1e7586b {
            get {
                return ResourceManager.GetString("1381bf39-6ba6-4b29-b2c2-0759f1e7586b", resourceCulture);
            }
        }
        
        internal static string _13874bc6_76f6_4426_bc91_c7584bbfa037 {
            get {
                return ResourceManager.GetString("13874bc6-76f6-4426-bc91-c7584bbfa037", resourceCulture);
            }
        }
        
        internal static string _1393140a_0cfb_4406_9c1f_9fa7a9ccd644 {
            get {
                return ResourceManager.GetString("1393140a-0cfb-4406-9c1f-9fa7a9ccd644", resourceCulture);
            }
        }
        
        internal static string _1394fca1_74e9_41ab_81d5_ef2b607733c7 {
            get {
                return ResourceManager.GetString("1394fca1-74e9-41ab-81d5-ef2b607733c7", resourceCulture);
            }
        }
        
        internal static string _13a6c7d2_ddcf_4444_aade_ff4a29beed4d {
            get {
                return ResourceManager.GetString("13a6c7d2-ddcf-4444-aade-ff4a29beed4d", resourceCulture);
            }
        }
        
        internal static string _13b1b93b_6e39_4d28_a553_6029b5e8b094 {
            get {
                return ResourceManager.GetString("13b1b93b-6e39-4d28-a553-6029b5e8b094", resourceCulture);
            }
        }
        
        internal static string _13bc6d66_675b_46c0_814d_026c2272defe {
            get {
                return ResourceManager.GetString("13bc6d66-675b-46c0-814d-026c2272defe", resourceCulture);
            }
        }
        
        internal static string _13c02c47_883e_41de_aa1e_20d9ea376f81 {
            get {
                return ResourceManager.GetString("13c02c47-883e-41de-aa1e-20d9ea376f81", resourceCulture);
            }
        }
        
        internal static string _13c5d752_427d_4662_aea6_76e258f4d59b {
            get {
                return ResourceManager.GetString("13c5d752-427d-4662-aea6-76e258f4d59b", resourceCulture);
            }
        }
        
        internal static string _13c898c8_f6c1_4df1_addb_4372bd1656d7 {
            get {
                return ResourceManager.GetString("13c898c8-f6c1-4df1-addb-4372bd1656d7", resourceCulture);
            }
        }
    }
}
