namespace Solvorio.AccessControl {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class AlsanoUID {
        
        internal static string acffb514_7cee_4cf5_ab2e_a64f8aa6b879 {
            get {
                return ResourceManager.GetString("acffb514-7cee-4cf5-ab2e-a64f8aa6b879", resourceCulture);
            }
        }
        
        internal static string ad005ab1_dd09_483a_b4e6_1316a31d27a5 {
            get {
                return ResourceManager.GetString("ad005ab1-dd09-483a-b4e6-1316a31d27a5", resourceCulture);
            }
        }
        
        internal static string ad01d00e_4f8f_4cdd_89ba_ae43f87410f5 {
            get {
                return ResourceManager.GetString("ad01d00e-4f8f-4cdd-89ba-ae43f87410f5", resourceCulture);
            }
        }
        
        internal static string ad056bcf_e586_4ba7_96f3_6c61779ac2f0 {
            get {
                return ResourceManager.GetString("ad056bcf-e586-4ba7-96f3-6c61779ac2f0", resourceCulture);
            }
        }
        
        internal static string ad0d9f1c_55e0_4f95_a997_6cb3cb24a1ca {
            get {
                return ResourceManager.GetString("ad0d9f1c-55e0-4f95-a997-6cb3cb24a1ca", resourceCulture);
            }
        }
        
        internal static string ad1c7b09_3f69_43cd_9367_70536b179fb5 {
            get {
                return ResourceManager.GetString("ad1c7b09-3f69-43cd-9367-70536b179fb5", resourceCulture);
            }
        }
        
        internal static string ad2c2062_686d_4bf2_994e_11f0e0928078 {
            get {
                return ResourceManager.GetString("ad2c2062-686d-4bf2-994e-11f0e0928078", resourceCulture);
            }
        }
        
        internal static string ad2cfb33_5c5b_4916_8546_4154cb86f8cb {
            get {
                return ResourceManager.GetString("ad2cfb33-5c5b-4916-8546-4154cb86f8cb", resourceCulture);
            }
        }
        
        internal static string ad2f9051_cc5a_402e_8790_a017ba1b8bdf {
            get {
                return ResourceManager.GetString("ad2f9051-cc5a-402e-8790-a017ba1b8bdf", resourceCulture);
            }
        }
        
        internal static string ad3d4f51_70a3_43f9_8f1f_f2739cee4532 {
            get {
                return ResourceManager.GetString("ad3d4f51-70a3-43f9-8f1f-f2739cee4532", resourceCulture);
            }
        }
        
        internal static string ad4324d1_a634_4f4d_9805_f6a7a59097e3 {
            get {
                return ResourceManager.GetString("ad4324d1-a634-4f4d-9805-f6a7a59097e3", resourceCulture);
            }
        }
        
        internal static string ad493df9_a2de_4aac_acb2_8161015d2eda {
            get {
                return ResourceManager.GetString("ad493df9-a2de-4aac-acb2-8161015d2eda", resourceCulture);
            }
        }
        
        internal static string ad4fcf98_06e9_4c54_9ef9_2db4ade1acb6 {
            get {
                return ResourceManager.GetString("ad4fcf98-06e9-4c54-9ef9-2db4ade1acb6", resourceCulture);
            }
        }
        
        internal static string ad539ca4_35ab_4773_8bf1_19ae204540d3 {
            get {
                return ResourceManager.GetString("ad539ca4-35ab-4773-8bf1-19ae204540d3", resourceCulture);
            }
        }
        
        internal static string ad690898_50ca_45ae_8f45_cf8fea8693ae {
            get {
                return ResourceManager.GetString("ad690898-50ca-45ae-8f45-cf8fea8693ae", resourceCulture);
            }
        }
        
        internal static string ad69fb0e_cead_4a4e_92ff_1702e76cddd2 {
            get {
                return ResourceManager.GetString("ad69fb0e-cead-4a4e-92ff-1702e76cddd2", resourceCulture);
            }
        }
        
        internal static string ad6b11a7_6c7c_4323_9547_f0bf6929ba88 {
            get {
                return ResourceManager.GetString("ad6b11a7-6c7c-4323-9547-f0bf6929ba88", resourceCulture);
            }
        }
        
        internal static string ad6d988a_c3b2_4e14_81d0_b1631eafabf5 {
            get {
                return ResourceManager.GetString("ad6d988a-c3b2-4e14-81d0-b1631eafabf5", resourceCulture);
            }
        }
        
        internal static string ad6e46db_2802_42bb_bb88_24da97356170 {
            get {
                return ResourceManager.GetString("ad6e46db-2802-42bb-bb88-24da97356170", resourceCulture);
            }
        }
        
        internal static string ad7d56f0_f66a_4fd4_84b3_1afeaa30e4a5 {
            get {
                return ResourceManager.GetString("ad7d56f0-f66a-4fd4-84b3-1afeaa30e4a5", resourceCulture);
            }
        }
        
        internal static string ad827fb9_3584_482b_9112_76bee970372c {
            get {
                return ResourceManager.GetString("ad827fb9-3584-482b-9112-76bee970372c", resourceCulture);
            }
        }
        
        internal static string ad83bb77_81d2_4403_a9c9_fb65feea87bf {
            get {
                return ResourceManager.GetString("ad83bb77-81d2-4403-a9c9-fb65feea87bf", resourceCulture);
            }
        }
        
        internal static string ad8850a4_ed0f_4211_91de_be00748da0f9 {
            get {
                return ResourceManager.GetString("ad8850a4-ed0f-4211-91de-be00748da0f9", resourceCulture);
            }
        }
        
        internal static string ad927b80_b6f9_484a_a9ab_95cb514ab3d9 {
            get {
                return ResourceManager.GetString("ad927b80-b6f9-484a-a9ab-95cb514ab3d9", resourceCulture);
            }
        }
        
        internal static string ad929326_f44c_4d81_b51b_5ae58c16179a {
            get {
                return ResourceManager.GetString("ad929326-f44c-4d81-b51b-5ae58c16179a", resourceCulture);
            }
        }
        
        internal static string ad93e6c4_6b2d_4e24_9990_d102baefcc35 {
            get {
                return ResourceManager.GetString("ad93e6c4-6b2d-4e24-9990-d102baefcc35", resourceCulture);
            }
        }
        
        internal static string ad964af7_85a6_4510_88e1_a31e1812a3d9 {
            get {
                return ResourceManager.GetString("ad964af7-85a6-4510-88e1-a31e1812a3d9", resourceCulture);
            }
        }
        
        internal static string ad96ceea_b366_4d93_87d2_cb7cd6ee1df2 {
            get {
                return ResourceManager.GetString("ad96ceea-b366-4d93-87d2-cb7cd6ee1df2", resourceCulture);
            }
        }
        
        internal static string ada279b3_6b44_4ea2_88de_f26dd59b1f9a {
            get {
                return ResourceManager.GetString("ada279b3-6b44-4ea2-88de-f26dd59b1f9a", resourceCulture);
            }
        }
        
        internal static string ada60239_2356_48a1_9081_2cb00d97eb76 {
            get {
                return ResourceManager.GetString("ada60239-2356-48a1-9081-2cb00d97eb76", resourceCulture);
            }
        }
        
        internal static string adb6498c_47fe_407f_b230_1ed812935fcb {
            get {
                return ResourceManager.GetString("adb6498c-47fe-407f-b230-1ed812935fcb", resourceCulture);
            }
        }
        
        internal static string adcbc92c_af76_4361_85e3_5547126c33a0 {
            get {
                return ResourceManager.GetString("adcbc92c-af76-4361-85e3-5547126c33a0", resourceCulture);
            }
        }
        
        internal static string add59c48_c9f4_46af_b6bd_d766801e01c9 {
            get {
                return ResourceManager.GetString("add59c48-c9f4-46af-b6bd-d766801e01c9", resourceCulture);
            }
        }
        
        internal static string ade10ae1_001c_48af_9508_b2ec4ef84df0 {
            get {
                return ResourceManager.GetString("ade10ae1-001c-48af-9508-b2ec4ef84df0", resourceCulture);
            }
        }
        
        internal static string ade21e9c_2834_4768_9883_2cb15543144a {
            get {
                return ResourceManager.GetString("ade21e9c-2834-4768-9883-2cb15543144a", resourceCulture);
            }
        }
        
        internal static string aded11d2_97ff_493a_86e4_d53a9f2bf126 {
            get {
                return ResourceManager.GetString("aded11d2-97ff-493a-86e4-d53a9f2bf126", resourceCulture);
            }
        }
        
        internal static string adf9031a_c1a5_4f41_8d9d_547c27720cb3 {
            get {
                return ResourceManager.GetString("adf9031a-c1a5-4f41-8d9d-547c27720cb3", resourceCulture);
            }
        }
        
        internal static string adfd2c80_58c4_475d_bf83_c55d09acd9e7 {
            get {
                return ResourceManager.GetString("adfd2c80-58c4-475d-bf83-c55d09acd9e7", resourceCulture);
            }
        }
        
        internal static string adfdab73_a303_4e74_a712_9ac493309e17 {
            get {
                return ResourceManager.GetString("adfdab73-a303-4e74-a712-9ac493309e17", resourceCulture);
            }
        }
        
        internal static string ae0956b6_ce93_4419_b98b_94b305a4f870 {
            get {
                return ResourceManager.GetString("ae0956b6-ce93-4419-b98b-94b305a4f870", resourceCulture);
            }
        }
        
        internal static string ae0fe8e5_084a_4d09_a0df_33e1b21dbdeb {
            get {
                return ResourceManager.GetString("ae0fe8e5-084a-4d09-a0df-33e1b21dbdeb", resourceCulture);
            }
        }
        
        internal static string ae119a01_e4e1_4320_931a_60e707f669d3 {
            get {
                return ResourceManager.GetString("ae119a01-e4e1-4320-931a-60e707f669d3", resourceCulture);
            }
        }
        
        internal static string ae168190_83b7_45c1_91eb_30b37a5c5fc1 {
            get {
                return ResourceManager.GetString("ae168190-83b7-45c1-91eb-30b37a5c5fc1", resourceCulture);
            }
        }
        
        internal static string ae17beda_857d_44ad_b61c_0e008c9c6496 {
            get {
                return ResourceManager.GetString("ae17beda-857d-44ad-b61c-0e008c9c6496", resourceCulture);
            }
        }
        
        internal static string ae297e87_d6ff_471e_83e9_cb823b385f37 {
            get {
                return ResourceManager.GetString("ae297e87-d6ff-471e-83e9-cb823b385f37", resourceCulture);
            }
        }
        
        internal static string ae2c1de7_6600_476b_93fe_dc5aafdb9e5c {
            get {
                return ResourceManager.GetString("ae2c1de7-6600-476b-93fe-dc5aafdb9e5c", resourceCulture);
            }
        }
        
        internal static string ae2eaf60_7259_49a1_91c1_b03e571f267d {
            get {
                return ResourceManager.GetString("ae2eaf60-7259-49a1-91c1-b03e571f267d", resourceCulture);
            }
        }
        
        internal static string ae2ed738_79fd_4235_8b97_6d1843f861ee {
            get {
                return ResourceManager.GetString("ae2ed738-79fd-4235-8b97-6d1843f861ee", resourceCulture);
            }
        }
        
        internal static string ae3f3917_eb88_45b8_b6cb_976b2dddd75d {
            get {
                return ResourceManager.GetString("ae3f3917-eb88-45b8-b6cb-976b2dddd75d", resourceCulture);
            }
        }
        
        internal static string ae477baf_4518_46f6_ae34_b4174aa0767b {
            get {
                return ResourceManager.GetString("ae477baf-4518-46f6-ae34-b4174aa0767b", resourceCulture);
            }
        }
        
        internal static string ae4b2f1c_f70f_4513_b05f_3b2fc7776460 {
            get {
                return ResourceManager.GetString("ae4b2f1c-f70f-4513-b05f-3b2fc7776460", resourceCulture);
            }
        }
        
        internal static string ae4dd665_3383_4222_a953_a3169530c7cf {
            get {
                return ResourceManager.GetString("ae4dd665-3383-4222-a953-a3169530c7cf", resourceCulture);
            }
        }
        
        internal static string ae54ca6f_73d9_4cc3_bef9_954eb35c2ce8 {
            get {
                return ResourceManager.GetString("ae54ca6f-73d9-4cc3-bef9-954eb35c2ce8", resourceCulture);
            }
        }
        
        internal static string ae58cb43_20cc_4ede_9668_f8e917a3d7df {
            get {
                return ResourceManager.GetString("ae58cb43-20cc-4ede-9668-f8e917a3d7df", resourceCulture);
            }
        }
        
        internal static string ae628802_7d58_470f_864d_b061d701715b {
            get {
                return ResourceManager.GetString("ae628802-7d58-470f-864d-b061d701715b", resourceCulture);
            }
        }
        
        internal static string ae7a4fa6_55d0_4b90_96f5_63b49793a76e {
            get {
                return ResourceManager.GetString("ae7a4fa6-55d0-4b90-96f5-63b49793a76e", resourceCulture);
            }
        }
        
        internal static string ae7fc629_d9c3_4221_8345_bbef846a35e7 {
            get {
                return ResourceManager.GetString("ae7fc629-d9c3-4221-8345-bbef846a35e7", resourceCulture);
            }
        }
        
        internal static string ae830ab1_b642_444e_8235_76abff920745 {
            get {
                return ResourceManager.GetString("ae830ab1-b642-444e-8235-76abff920745", resourceCulture);
            }
        }
        
        internal static string ae83b1eb_00f3_4841_905b_552e51b11f0e {
            get {
                return ResourceManager.GetString("ae83b1eb-00f3-4841-905b-552e51b11f0e", resourceCulture);
            }
        }
        
        internal static string ae8badb0_d551_4fc3_a111_147f51a352ab {
            get {
                return ResourceManager.GetString("ae8badb0-d551-4fc3-a111-147f51a352ab", resourceCulture);
            }
        }
        
        internal static string ae9677e9_7c03_4896_8893_fb03c14c71b6 {
            get {
                return ResourceManager.GetString("ae9677e9-7c03-4896-8893-fb03c14c71b6", resourceCulture);
            }
        }
        
        internal static string ae9ee070_0c43_4aaf_b4db_b5b5109a85be {
            get {
                return ResourceManager.GetString("ae9ee070-0c43-4aaf-b4db-b5b5109a85be", resourceCulture);
            }
        }
        
        internal static string aea10083_2445_4152_84c9_4f105547d5e9 {
            get {
                return ResourceManager.GetString("aea10083-2445-4152-84c9-4f105547d5e9", resourceCulture);
            }
        }
        
        internal static string aea15634_8478_476d_8318_f05742b024b3 {
            get {
                return ResourceManager.GetString("aea15634-8478-476d-8318-f05742b024b3", resourceCulture);
            }
        }
        
        internal static string aea4069b_d4b8_4c75_8602_e4541500f9be {
            get {
                return ResourceManager.GetString("aea4069b-d4b8-4c75-8602-e4541500f9be", resourceCulture);
            }
        }
        
        internal static string aea7f41c_3194_4fa8_a518_3c476dd6dddb {
            get {
                return ResourceManager.GetString("aea7f41c-3194-4fa8-a518-3c476dd6dddb", resourceCulture);
            }
        }
        
        internal static string aeabe658_a0c4_47a0_9786_cb963ee24705 {
            get {
                return ResourceManager.GetString("aeabe658-a0c4-47a0-9786-cb963ee24705", resourceCulture);
            }
        }
        
        internal static string aeb32298_7eb2_4af3_a82e_f11325b7f85c {
            get {
                return ResourceManager.GetString("aeb32298-7eb2-4af3-a82e-f11325b7f85c", resourceCulture);
            }
        }
        
        internal static string aeb49912_50fd_40f8_ae5a_5c5689853ddc {
            get {
                return ResourceManager.GetString("aeb49912-50fd-40f8-ae5a-5c5689853ddc", resourceCulture);
            }
        }
        
        internal static string aeb76b92_94e2_44fc_a49f_b07df44839dc {
            get {
                return ResourceManager.GetString("aeb76b92-94e2-44fc-a49f-b07df44839dc", resourceCulture);
            }
        }
        
        internal static string aeb96677_41f7_487e_83a8_9dd3b582bd33 {
            get {
                return ResourceManager.GetString("aeb96677-41f7-487e-83a8-9dd3b582bd33", resourceCulture);
            }
        }
        
        internal static string aeba8e24_fed5_4380_84e3_d36f10f69233 {
            get {
                return ResourceManager.GetString("aeba8e24-fed5-4380-84e3-d36f10f69233", resourceCulture);
            }
        }
        
        internal static string aebedba1_b2b0_4f3c_9bd1_79ddd7b2b7e5 {
            get {
                return ResourceManager.GetString("aebedba1-b2b0-4f3c-9bd1-79ddd7b2b7e5", resourceCulture);
            }
        }
        
        internal static string aec08a88_9534_45a6_9580_fb73db646c81 {
            get {
                return ResourceManager.GetString("aec08a88-9534-45a6-9580-fb73db646c81", resourceCulture);
            }
        }
        
        internal static string aec4ac12_c3e2_4933_9b9b_c72ee7349dc0 {
            get {
                return ResourceManager.GetString("aec4ac12-c3e2-4933-9b9b-c72ee7349dc0", resourceCulture);
            }
        }
        
        internal static string aed5eeb5_a570_4f85_b94b_5025531d5389 {
            get {
                return ResourceManager.GetString("aed5eeb5-a570-4f85-b94b-5025531d5389", resourceCulture);
            }
        }
        
        internal static string aed86f89_aece_4dbd_8334_3332b6d796be {
            get {
                return ResourceManager.GetString("aed86f89-aece-4dbd-8334-3332b6d796be", resourceCulture);
            }
        }
        
        internal static string aedcc55d_33e5_4731_a7bf_b141e7552539 {
            get {
                return ResourceManager.GetString("aedcc55d-33e5-4731-a7bf-b141e7552539", resourceCulture);
            }
        }
        
        internal static string aee7374d_6215_47bb_8cfc_3d275c373905 {
            get {
                return ResourceManager.GetString("aee7374d-6215-47bb-8cfc-3d275c373905", resourceCulture);
            }
        }
        
        internal static string aee82612_5292_47d4_bad7_68506b0b5d58 {
            get {
                return ResourceManager.GetString("aee82612-5292-47d4-bad7-68506b0b5d58", resourceCulture);
            }
        }
        
        internal static string aeea9519_a18c_415e_a32b_fcb0c1523b43 {
            get {
                return ResourceManager.GetString("aeea9519-a18c-415e-a32b-fcb0c1523b43", resourceCulture);
            }
        }
        
        internal static string aef00a4b_c70a_4beb_852d_17dda4796478 {
            get {
                return ResourceManager.GetString("aef00a4b-c70a-4beb-852d-17dda4796478", resourceCulture);
            }
        }
        
        internal static string aef18d53_1510_40e2_afe7_35c528a0333a {
            get {
                return ResourceManager.GetString("aef18d53-1510-40e2-afe7-35c528a0333a", resourceCulture);
            }
        }
        
        internal static string aefbab6e_d9ab_4809_bede_018c874ef94f {
            get {
                return ResourceManager.GetString("aefbab6e-d9ab-4809-bede-018c874ef94f", resourceCulture);
            }
        }
        
        internal static string af0193dc_710d_4e1a_b65e_1508861adb6a {
            get {
                return ResourceManager.GetString("af0193dc-710d-4e1a-b65e-1508861adb6a", resourceCulture);
            }
        }
        
        internal static string af050311_a67b_4f30_b405_45aab4635015 {
            get {
                return ResourceManager.GetString("af050311-a67b-4f30-b405-45aab4635015", resourceCulture);
            }
        }
        
        internal static string af1fb6f5_8c87_462f_be32_04566e0121c4 {
            get {
                return ResourceManager.GetString("af1fb6f5-8c87-462f-be32-04566e0121c4", resourceCulture);
            }
        }
        
        internal static string af235c6f_6ec8_4070_b309_e95067e83247 {
            get {
                return ResourceManager.GetString("af235c6f-6ec8-4070-b309-e95067e83247", resourceCulture);
            }
        }
        
        internal static string af2a848b_970d_4949_97d8_87e898fa914b {
            get {
                return ResourceManager.GetString("af2a848b-970d-4949-97d8-87e898fa914b", resourceCulture);
            }
        }
        
        internal static string af32b715_db30_4917_9a18_ee1254aeb222 {
            get {
                return ResourceManager.GetString("af32b715-db30-4917-9a18-ee1254aeb222", resourceCulture);
            }
        }
        
        internal static string af3e0a8d_5a0e_4bac_86de_45cad7a2aee2 {
            get {
                return ResourceManager.GetString("af3e0a8d-5a0e-4bac-86de-45cad7a2aee2", resourceCulture);
            }
        }
        
        internal static string af42bece_24c0_4260_8e36_d237400a79bc {
            get {
                return ResourceManager.GetString("af42bece-24c0-4260-8e36-d237400a79bc", resourceCulture);
            }
        }
        
        internal static string af538f12_ab48_4bad_8d52_f6f06d599a78 {
            get {
                return ResourceManager.GetString("af538f12-ab48-4bad-8d52-f6f06d599a78", resourceCulture);
            }
        }
        
        internal static string af5398ae_5fd8_440b_be1d_6f8f865789b3 {
            get {
                return ResourceManager.GetString("af5398ae-5fd8-440b-be1d-6f8f865789b3", resourceCulture);
            }
        }
        
        internal static string af56eee8_ff8d_44ed_8005_ae704b1e4c99 {
            get {
                return ResourceManager.GetString("af56eee8-ff8d-44ed-8005-ae704b1e4c99", resourceCulture);
            }
        }
        
        internal static string af570e95_0113_4f19_a8f0_996f3f72e4dd {
            get {
                return ResourceManager.GetString("af570e95-0113-4f19-a8f0-996f3f72e4dd", resourceCulture);
            }
        }
        
        internal static string af60c851_68f6_4f88_9e18_87a8ce978a4f {
            get {
                return ResourceManager.GetString("af60c851-68f6-4f88-9e18-87a8ce978a4f", resourceCulture);
            }
        }
        
        internal static string af620a39_4217_47a6_b97d_6fab4b55f316 {
            get {
                return ResourceManager.GetString("af620a39-4217-47a6-b97d-6fab4b55f316", resourceCulture);
            }
        }
        
        internal static string af67ccfe_5f47_4154_9d5a_8899a563092a {
            get {
                return ResourceManager.GetString("af67ccfe-5f47-4154-9d5a-8899a563092a", resourceCulture);
            }
        }
        
        internal static string af716304_94c2_44b0_9cdf_de5a3502a56c {
            get {
                return ResourceManager.GetString("af716304-94c2-44b0-9cdf-de5a3502a56c", resourceCulture);
            }
        }
        
        internal static string af71807a_3a5d_4f83_a90c_b3db7551361b {
            get {
                return ResourceManager.GetString("af71807a-3a5d-4f83-a90c-b3db7551361b", resourceCulture);
            }
        }
        
        internal static string af79fdc1_7475_425c_8273_b51fee0dbf5e {
            get {
                return ResourceManager.GetString("af79fdc1-7475-425c-8273-b51fee0dbf5e", resourceCulture);
            }
        }
        
        internal static string af7bebe1_fbbf_4704_991b_947e53c54574 {
            get {
                return ResourceManager.GetString("af7bebe1-fbbf-4704-991b-947e53c54574", resourceCulture);
            }
        }
        
        internal static string af869047_53e9_47ed_b8e7_0e5a42fcfe14 {
            get {
                return ResourceManager.GetString("af869047-53e9-47ed-b8e7-0e5a42fcfe14", resourceCulture);
            }
        }
        
        internal static string af880a9c_429c_450b_9911_0221513ff245 {
            get {
                return ResourceManager.GetString("af880a9c-429c-450b-9911-0221513ff245", resourceCulture);
            }
        }
        
        internal static string af8b3e34_f93f_4f9f_ba3d_27e115dd0c83 {
            get {
                return ResourceManager.GetString("af8b3e34-f93f-4f9f-ba3d-27e115dd0c83", resourceCulture);
            }
        }
        
        internal static string af8b71ff_3d43_4c62_bb5f_2b0f9a622c1b {
            get {
                return ResourceManager.GetString("af8b71ff-3d43-4c62-bb5f-2b0f9a622c1b", resourceCulture);
            }
        }
        
        internal static string af91ffd4_59aa_4f31_a897_d7477477b4a2 {
            get {
                return ResourceManager.GetString("af91ffd4-59aa-4f31-a897-d7477477b4a2", resourceCulture);
            }
        }
        
        internal static string af97b449_2249_4ab4_9e2f_f75cb626a08a {
            get {
                return ResourceManager.GetString("af97b449-2249-4ab4-9e2f-f75cb626a08a", resourceCulture);
            }
        }
        
        internal static string afa75181_bcc2_4d8e_84b7_c7065d447e9e {
            get {
                return ResourceManager.GetString("afa75181-bcc2-4d8e-84b7-c7065d447e9e", resourceCulture);
            }
        }
        
        internal static string afa8f273_2b59_4d21_922a_7d34d7849a98 {
            get {
                return ResourceManager.GetString("afa8f273-2b59-4d21-922a-7d34d7849a98", resourceCulture);
            }
        }
        
        internal static string afaea626_2d9b_4bbe_ae4b_936c606e6b7e {
            get {
                return ResourceManager.GetString("afaea626-2d9b-4bbe-ae4b-936c606e6b7e", resourceCulture);
            }
        }
        
        internal static string afb3fa4e_c7e0_4e75_849f_ddd1c7134444 {
            get {
                return ResourceManager.GetString("afb3fa4e-c7e0-4e75-849f-ddd1c7134444", resourceCulture);
            }
        }
        
        internal static string afb9ed77_3d44_4f35_86f3_f9cda788626b {
            get {
                return ResourceManager.GetString("afb9ed77-3d44-4f35-86f3-f9cda788626b", resourceCulture);
            }
        }
        
        internal static string afbc7084_1279_4505_96c2_e54703287713 {
            get {
                return ResourceManager.GetString("afbc7084-1279-4505-96c2-e54703287713", resourceCulture);
            }
        }
        
        internal static string afcd2440_9d58_40b9_8b85_85d3b99bf405 {
            get {
                return ResourceManager.GetString("afcd2440-9d58-40b9-8b85-85d3b99bf405", resourceCulture);
            }
        }
        
        internal static string afd27de4_8990_41a9_b49a_5a32bd3ac767 {
            get {
                return ResourceManager.GetString("afd27de4-8990-41a9-b49a-5a32bd3ac767", resourceCulture);
            }
        }
        
        internal static string afd40ae7_23e3_42ed_988e_072f7e083749 {
            get {
                return ResourceManager.GetString("afd40ae7-23e3-42ed-988e-072f7e083749", resourceCulture);
            }
        }
        
        internal static string afd84f1e_51dc_4e5c_a0e6_5fab62c204cc {
            get {
                return ResourceManager.GetString("afd84f1e-51dc-4e5c-a0e6-5fab62c204cc", resourceCulture);
            }
        }
        
        internal static string afdd5254_bd36_4a93_9427_9c1b087ecb0e {
            get {
                return ResourceManager.GetString("afdd5254-bd36-4a93-9427-9c1b087ecb0e", resourceCulture);
            }
        }
        
        internal static string afe11c59_f321_4240_89f3_93f756234c53 {
            get {
                return ResourceManager.GetString("afe11c59-f321-4240-89f3-93f756234c53", resourceCulture);
            }
        }
        
        internal static string afe3f71f_45c4_449e_9d58_a38e1f992bc2 {
            get {
                return ResourceManager.GetString("afe3f71f-45c4-449e-9d58-a38e1f992bc2", resourceCulture);
            }
        }
        
        internal static string afe5c3fd_2b1e_4eeb_9adc_3ae492cd9706 {
            get {
                return ResourceManager.GetString("afe5c3fd-2b1e-4eeb-9adc-3ae492cd9706", resourceCulture);
            }
        }
        
        internal static string afeb87e5_43f9_4aab_bbc2_0d7f6d80305c {
            get {
                return ResourceManager.GetString("afeb87e5-43f9-4aab-bbc2-0d7f6d80305c", resourceCulture);
            }
        }
        
        internal static string aff6bd2d_d8aa_4ea8_b5a9_05ad39553a5b {
            get {
                return ResourceManager.GetString("aff6bd2d-d8aa-4ea8-b5a9-05ad39553a5b", resourceCulture);
            }
        }
        
        internal static string afff2eae_0734_40c4_a08a_19f8b55dbcf2 {
            get {
                return ResourceManager.GetString("afff2eae-0734-40c4-a08a-19f8b55dbcf2", resourceCulture);
            }
        }
        
        internal static string b0017ce2_3961_4fc2_b32b_6dd49a8d51a1 {
            get {
                return ResourceManager.GetString("b0017ce2-3961-4fc2-b32b-6dd49a8d51a1", resourceCulture);
            }
        }
        
        internal static string b00674e0_fa21_4c1a_8b43_e99474ae9903 {
            get {
                return ResourceManager.GetString("b00674e0-fa21-4c1a-8b43-e99474ae9903", resourceCulture);
            }
        }
        
        internal static string b014197d_9a10_4cf7_ab04_7c5c3cef8f71 {
            get {
                return ResourceManager.GetString("b014197d-9a10-4cf7-ab04-7c5c3cef8f71", resourceCulture);
            }
        }
        
        internal static string b01a5173_ff7d_4bb5_af00_1dfdbd1dd219 {
            get {
                return ResourceManager.GetString("b01a5173-ff7d-4bb5-af00-1dfdbd1dd219", resourceCulture);
            }
        }
        
        internal static string b03481b2_67b6_452d_93a7_6a8e2f2d1a66 {
            get {
                return ResourceManager.GetString("b03481b2-67b6-452d-93a7-6a8e2f2d1a66", resourceCulture);
            }
        }
        
        internal static string b035ef1d_ed22_4701_8b5f_020e310b46ee {
            get {
                return ResourceManager.GetString("b035ef1d-ed22-4701-8b5f-020e310b46ee", resourceCulture);
            }
        }
        
        internal static string b03846f1_bde3_46ad_9ad0_2a513092bdd9 {
            get {
                return ResourceManager.GetString("b03846f1-bde3-46ad-9ad0-2a513092bdd9", resourceCulture);
            }
        }
        
        internal static string b03a6b33_41a6_464c_b787_3f27d0f34fb4 {
            get {
                return ResourceManager.GetString("b03a6b33-41a6-464c-b787-3f27d0f34fb4", resourceCulture);
            }
        }
        
        internal static string b04297a7_44a6_4eb8_9517_402da9b80c0b {
            get {
                return ResourceManager.GetString("b04297a7-44a6-4eb8-9517-402da9b80c0b", resourceCulture);
            }
        }
        
        internal static string b04d6253_f5aa_44de_9238_58475d860063 {
            get {
                return ResourceManager.GetString("b04d6253-f5aa-44de-9238-58475d860063", resourceCulture);
            }
        }
        
        internal static string b05b8c68_76bf_48b2_a3fa_da695a3aef64 {
            get {
                return ResourceManager.GetString("b05b8c68-76bf-48b2-a3fa-da695a3aef64", resourceCulture);
            }
        }
        
        internal static string b06043ab_f923_47e4_a8a6_fd568de21d46 {
            get {
                return ResourceManager.GetString("b06043ab-f923-47e4-a8a6-fd568de21d46", resourceCulture);
            }
        }
        
        internal static string b067e1e9_1daf_4ff1_a137_38d044ad215b {
            get {
                return ResourceManager.GetString("b067e1e9-1daf-4ff1-a137-38d044ad215b", resourceCulture);
            }
        }
        
        internal static string b067fd9a_6461_4a88_b784_83baaeb21c00 {
            get {
                return ResourceManager.GetString("b067fd9a-6461-4a88-b784-83baaeb21c00", resourceCulture);
            }
        }
        
        internal static string b06e0929_29cb_43d2_8484_e4cf79c37612 {
            get {
                return ResourceManager.GetString("b06e0929-29cb-43d2-8484-e4cf79c37612", resourceCulture);
            }
        }
        
        internal static string b071dac5_f7c2_40a1_bedf_f385c1142e20 {
            get {
                return ResourceManager.GetString("b071dac5-f7c2-40a1-bedf-f385c1142e20", resourceCulture);
            }
        }
        
        internal static string b07571c4_d38a_4070_8825_2df62b3168f9 {
            get {
                return ResourceManager.GetString("b07571c4-d38a-4070-8825-2df62b3168f9", resourceCulture);
            }
        }
    }
}
