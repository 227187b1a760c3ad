namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _947c99a7_3920_4b00_9c8f_0c62c386504a {
            get {
                return ResourceManager.GetString("947c99a7-3920-4b00-9c8f-0c62c386504a", resourceCulture);
            }
        }
        
        internal static string _947ccd14_e48c_4ad2_b696_81a8164daf34 {
            get {
                return ResourceManager.GetString("947ccd14-e48c-4ad2-b696-81a8164daf34", resourceCulture);
            }
        }
        
        internal static string _94890f7e_726b_445f_ab47_867e6eb85552 {
            get {
                return ResourceManager.GetString("94890f7e-726b-445f-ab47-867e6eb85552", resourceCulture);
            }
        }
        
        internal static string _948ced76_4f1f_4624_a836_d883a87503a3 {
            get {
                return ResourceManager.GetString("948ced76-4f1f-4624-a836-d883a87503a3", resourceCulture);
            }
        }
        
        internal static string _948f9ee2_d45d_468f_99c5_d4491954a740 {
            get {
                return ResourceManager.GetString("948f9ee2-d45d-468f-99c5-d4491954a740", resourceCulture);
            }
        }
        
        internal static string _94919120_6a8d_474d_bc08_e6f2de2e70cd {
            get {
                return ResourceManager.GetString("94919120-6a8d-474d-bc08-e6f2de2e70cd", resourceCulture);
            }
        }
        
        internal static string _9493e125_8cf3_464e_9884_b529d31c7653 {
            get {
                return ResourceManager.GetString("9493e125-8cf3-464e-9884-b529d31c7653", resourceCulture);
            }
        }
        
        internal static string _94940dc8_ecf8_45ee_8d82_8e2f552e1ea6 {
            get {
                return ResourceManager.GetString("94940dc8-ecf8-45ee-8d82-8e2f552e1ea6", resourceCulture);
            }
        }
        
        internal static string _949c3142_c30b_479d_b1fe_0219efdfc682 {
            get {
                return ResourceManager.GetString("949c3142-c30b-479d-b1fe-0219efdfc682", resourceCulture);
            }
        }
        
        internal static string _94a29116_1bd7_4138_92f5_06e4c7fedced {
            get {
                return ResourceManager.GetString("94a29116-1bd7-4138-92f5-06e4c7fedced", resourceCulture);
            }
        }
        
        internal static string _94a3990a_1790_4981_b1fc_62d8d56dde00 {
            get {
                return ResourceManager.GetString("94a3990a-1790-4981-b1fc-62d8d56dde00", resourceCulture);
            }
        }
        
        internal static string _94a73ce9_5bca_44d6_b39d_7ce43806308a {
            get {
                return ResourceManager.GetString("94a73ce9-5bca-44d6-b39d-7ce43806308a", resourceCulture);
            }
        }
        
        internal static string _94b2f822_2eed_43af_91e5_18483958deb3 {
            get {
                return ResourceManager.GetString("94b2f822-2eed-43af-91e5-18483958deb3", resourceCulture);
            }
        }
        
        internal static string _94b37bbd_4416_4fd1_8aea_97168c34b62b {
            get {
                return ResourceManager.GetString("94b37bbd-4416-4fd1-8aea-97168c34b62b", resourceCulture);
            }
        }
        
        internal static string _94b4d6bf_fa5a_4dc2_910a_1014d7befb3a {
            get {
                return ResourceManager.GetString("94b4d6bf-fa5a-4dc2-910a-1014d7befb3a", resourceCulture);
            }
        }
        
        internal static string _94b5f774_3384_470f_b887_560bc915cb6b {
            get {
                return ResourceManager.GetString("94b5f774-3384-470f-b887-560bc915cb6b", resourceCulture);
            }
        }
        
        internal static string _94b700ce_a293_4d2b_a22b_77be43ece3ad {
            get {
                return ResourceManager.GetString("94b700ce-a293-4d2b-a22b-77be43ece3ad", resourceCulture);
            }
        }
        
        internal static string _94bfa437_a116_430f_967a_790cbf579441 {
            get {
                return ResourceManager.GetString("94bfa437-a116-430f-967a-790cbf579441", resourceCulture);
            }
        }
        
        internal static string _94c46e42_7a77_487a_a1e6_48ec4f7c2ec7 {
            get {
                return ResourceManager.GetString("94c46e42-7a77-487a-a1e6-48ec4f7c2ec7", resourceCulture);
            }
        }
        
        internal static string _94c98ede_7adc_4f28_8cd1_31a2f6c30c0a {
            get {
                return ResourceManager.GetString("94c98ede-7adc-4f28-8cd1-31a2f6c30c0a", resourceCulture);
            }
        }
        
        internal static string _94cd2e8f_6ce5_4261_a5b5_cc1113604405 {
            get {
                return ResourceManager.GetString("94cd2e8f-6ce5-4261-a5b5-cc1113604405", resourceCulture);
            }
        }
        
        internal static string _94d0a372_113d_4c11_9a2f_a864930412e4 {
            get {
                return ResourceManager.GetString("94d0a372-113d-4c11-9a2f-a864930412e4", resourceCulture);
            }
        }
        
        internal static string _94d11938_aa30_4355_8193_d65d5f9c6b40 {
            get {
                return ResourceManager.GetString("94d11938-aa30-4355-8193-d65d5f9c6b40", resourceCulture);
            }
        }
        
        internal static string _94d11ffc_6e73_49e8_96cc_549d91d039b0 {
            get {
                return ResourceManager.GetString("94d11ffc-6e73-49e8-96cc-549d91d039b0", resourceCulture);
            }
        }
        
        internal static string _94d530a0_9c5b_4b79_a2b6_12b14392b62b {
            get {
                return ResourceManager.GetString("94d530a0-9c5b-4b79-a2b6-12b14392b62b", resourceCulture);
            }
        }
        
        internal static string _94d707a8_9811_4842_b7a7_ba5c28fc4222 {
            get {
                return ResourceManager.GetString("94d707a8-9811-4842-b7a7-ba5c28fc4222", resourceCulture);
            }
        }
        
        internal static string _94e21503_c7d3_41bf_8377_7c7b5a6987df {
            get {
                return ResourceManager.GetString("94e21503-c7d3-41bf-8377-7c7b5a6987df", resourceCulture);
            }
        }
        
        internal static string _94e2d8c3_c850_452c_867f_df5e27c31087 {
            get {
                return ResourceManager.GetString("94e2d8c3-c850-452c-867f-df5e27c31087", resourceCulture);
            }
        }
        
        internal static string _94ee880f_ac4c_4cd1_a8b2_1951a96a0b85 {
            get {
                return ResourceManager.GetString("94ee880f-ac4c-4cd1-a8b2-1951a96a0b85", resourceCulture);
            }
        }
        
        internal static string _94f46a15_0b02_4840_a0d9_f230d5e8bf7b {
            get {
                return ResourceManager.GetString("94f46a15-0b02-4840-a0d9-f230d5e8bf7b", resourceCulture);
            }
        }
        
        internal static string _9504f750_32d9_4e8c_a381_e48f9091c28d {
            get {
                return ResourceManager.GetString("9504f750-32d9-4e8c-a381-e48f9091c28d", resourceCulture);
            }
        }
        
        internal static string _9509bf77_4bce_428e_853d_834ab846dda2 {
            get {
                return ResourceManager.GetString("9509bf77-4bce-428e-853d-834ab846dda2", resourceCulture);
            }
        }
        
        internal static string _950ca15c_6408_4e1a_80b2_6aa2c9c3f70f {
            get {
                return ResourceManager.GetString("950ca15c-6408-4e1a-80b2-6aa2c9c3f70f", resourceCulture);
            }
        }
        
        internal static string _950dd382_5a2b_4ad0_91e3_d030e25b8eaa {
            get {
                return ResourceManager.GetString("950dd382-5a2b-4ad0-91e3-d030e25b8eaa", resourceCulture);
            }
        }
        
        internal static string _950e20cc_16c9_4ed1_9e1d_9f7d66321de4 {
            get {
                return ResourceManager.GetString("950e20cc-16c9-4ed1-9e1d-9f7d66321de4", resourceCulture);
            }
        }
        
        internal static string _9510b92c_e6d9_4780_b911_06471f6bd5e5 {
            get {
                return ResourceManager.GetString("9510b92c-e6d9-4780-b911-06471f6bd5e5", resourceCulture);
            }
        }
        
        internal static string _951aed52_e205_430d_b1d0_5d19f23b5a90 {
            get {
                return ResourceManager.GetString("951aed52-e205-430d-b1d0-5d19f23b5a90", resourceCulture);
            }
        }
        
        internal static string _95249ea2_d79d_42de_ad33_9224ef85c104 {
            get {
                return ResourceManager.GetString("95249ea2-d79d-42de-ad33-9224ef85c104", resourceCulture);
            }
        }
        
        internal static string _9526daf2_a313_4d70_b57c_f4570a4dff75 {
            get {
                return ResourceManager.GetString("9526daf2-a313-4d70-b57c-f4570a4dff75", resourceCulture);
            }
        }
        
        internal static string _952739e1_f7f0_4928_87d9_7e725b063fcf {
            get {
                return ResourceManager.GetString("952739e1-f7f0-4928-87d9-7e725b063fcf", resourceCulture);
            }
        }
        
        internal static string _952b04e3_ede6_4e4e_bfce_6f1526b27de7 {
            get {
                return ResourceManager.GetString("952b04e3-ede6-4e4e-bfce-6f1526b27de7", resourceCulture);
            }
        }
        
        internal static string _952cf835_ef10_4286_bd4e_01210d0fdcf5 {
            get {
                return ResourceManager.GetString("952cf835-ef10-4286-bd4e-01210d0fdcf5", resourceCulture);
            }
        }
        
        internal static string _95317735_5cbd_4448_b849_357d21a246b9 {
            get {
                return ResourceManager.GetString("95317735-5cbd-4448-b849-357d21a246b9", resourceCulture);
            }
        }
        
        internal static string _9535794b_b5df_4cb6_b86d_243e79f2862a {
            get {
                return ResourceManager.GetString("9535794b-b5df-4cb6-b86d-243e79f2862a", resourceCulture);
            }
        }
        
        internal static string _95360fc0_85f2_46ed_8b66_afa1da6b76fd {
            get {
                return ResourceManager.GetString("95360fc0-85f2-46ed-8b66-afa1da6b76fd", resourceCulture);
            }
        }
        
        internal static string _95380e2c_30b5_4d29_98e6_6ca45b96fb84 {
            get {
                return ResourceManager.GetString("95380e2c-30b5-4d29-98e6-6ca45b96fb84", resourceCulture);
            }
        }
        
        internal static string _953c8175_2b30_4bf2_ac07_06448b0dc48c {
            get {
                return ResourceManager.GetString("953c8175-2b30-4bf2-ac07-06448b0dc48c", resourceCulture);
            }
        }
        
        internal static string _9549c985_6f51_4918_87f5_0e7f5541a559 {
            get {
                return ResourceManager.GetString("9549c985-6f51-4918-87f5-0e7f5541a559", resourceCulture);
            }
        }
        
        internal static string _95505caa_e251_473d_b487_8cc0c828b420 {
            get {
                return ResourceManager.GetString("95505caa-e251-473d-b487-8cc0c828b420", resourceCulture);
            }
        }
        
        internal static string _9554d1a0_f683_478e_b2b2_a9a2e8a6076d {
            get {
                return ResourceManager.GetString("9554d1a0-f683-478e-b2b2-a9a2e8a6076d", resourceCulture);
            }
        }
        
        internal static string _955cc13e_ae81_4fa9_89ec_3968b8fa0c20 {
            get {
                return ResourceManager.GetString("955cc13e-ae81-4fa9-89ec-3968b8fa0c20", resourceCulture);
            }
        }
        
        internal static string _955f74eb_1127_40bf_ba5d_6e94ca6f09a1 {
            get {
                return ResourceManager.GetString("955f74eb-1127-40bf-ba5d-6e94ca6f09a1", resourceCulture);
            }
        }
        
        internal static string _9560813d_2158_4253_a765_2f42e99c4e57 {
            get {
                return ResourceManager.GetString("9560813d-2158-4253-a765-2f42e99c4e57", resourceCulture);
            }
        }
        
        internal static string _95616e2c_fd30_4e70_86de_28c55f8aca09 {
            get {
                return ResourceManager.GetString("95616e2c-fd30-4e70-86de-28c55f8aca09", resourceCulture);
            }
        }
        
        internal static string _95619e21_2d44_4bcf_b7e0_a034b3271b6e {
            get {
                return ResourceManager.GetString("95619e21-2d44-4bcf-b7e0-a034b3271b6e", resourceCulture);
            }
        }
        
        internal static string _9566e9e7_a793_4073_b666_61d0775d7bfa {
            get {
                return ResourceManager.GetString("9566e9e7-a793-4073-b666-61d0775d7bfa", resourceCulture);
            }
        }
        
        internal static string _95688add_c967_4ee7_b1a9_c6f1dbfbbea0 {
            get {
                return ResourceManager.GetString("95688add-c967-4ee7-b1a9-c6f1dbfbbea0", resourceCulture);
            }
        }
        
        internal static string _956ff180_07d2_4465_91b7_d17c3ec1a2b2 {
            get {
                return ResourceManager.GetString("956ff180-07d2-4465-91b7-d17c3ec1a2b2", resourceCulture);
            }
        }
        
        internal static string _9573134f_b3ab_4e4b_be77_5c0abd23b019 {
            get {
                return ResourceManager.GetString("9573134f-b3ab-4e4b-be77-5c0abd23b019", resourceCulture);
            }
        }
        
        internal static string _95753b5d_e164_4e61_a6b1_bd005b2339c0 {
            get {
                return ResourceManager.GetString("95753b5d-e164-4e61-a6b1-bd005b2339c0", resourceCulture);
            }
        }
        
        internal static string _9579d57e_4910_477e_b3c1_138ed9ee3317 {
            get {
                return ResourceManager.GetString("9579d57e-4910-477e-b3c1-138ed9ee3317", resourceCulture);
            }
        }
        
        internal static string _957b347d_9682_4e05_aef5_f760ad8f6c11 {
            get {
                return ResourceManager.GetString("957b347d-9682-4e05-aef5-f760ad8f6c11", resourceCulture);
            }
        }
        
        internal static string _957fd1cb_b7f3_45c4_9202_68bbc30e825b {
            get {
                return ResourceManager.GetString("957fd1cb-b7f3-45c4-9202-68bbc30e825b", resourceCulture);
            }
        }
        
        internal static string _95865581_1358_4f49_90ea_1599c09723ab {
            get {
                return ResourceManager.GetString("95865581-1358-4f49-90ea-1599c09723ab", resourceCulture);
            }
        }
        
        internal static string _958c18af_a701_43e8_b6f7_656f68cf6013 {
            get {
                return ResourceManager.GetString("958c18af-a701-43e8-b6f7-656f68cf6013", resourceCulture);
            }
        }
        
        internal static string _959109e6_e476_492c_a203_1fe76774e089 {
            get {
                return ResourceManager.GetString("959109e6-e476-492c-a203-1fe76774e089", resourceCulture);
            }
        }
        
        internal static string _95922025_655c_4669_a3ed_1f922f285904 {
            get {
                return ResourceManager.GetString("95922025-655c-4669-a3ed-1f922f285904", resourceCulture);
            }
        }
        
        internal static string _95938a0e_d11c_4e3c_81a1_34f5723e4ada {
            get {
                return ResourceManager.GetString("95938a0e-d11c-4e3c-81a1-34f5723e4ada", resourceCulture);
            }
        }
        
        internal static string _95967a5b_fa8b_4c66_bb0b_0041e1c3469a {
            get {
                return ResourceManager.GetString("95967a5b-fa8b-4c66-bb0b-0041e1c3469a", resourceCulture);
            }
        }
        
        internal static string _95a6597b_c1af_4d9b_9aba_bf2cf8224ca2 {
            get {
                return ResourceManager.GetString("95a6597b-c1af-4d9b-9aba-bf2cf8224ca2", resourceCulture);
            }
        }
        
        internal static string _95a6b2ec_3d87_4164_ac62_edffe6607d8e {
            get {
                return ResourceManager.GetString("95a6b2ec-3d87-4164-ac62-edffe6607d8e", resourceCulture);
            }
        }
        
        internal static string _95ad82e6_4e3c_4347_b668_1b268f0da7e5 {
            get {
                return ResourceManager.GetString("95ad82e6-4e3c-4347-b668-1b268f0da7e5", resourceCulture);
            }
        }
        
        internal static string _95b4c59d_0197_46af_a0ea_ed0b95283fbe {
            get {
                return ResourceManager.GetString("95b4c59d-0197-46af-a0ea-ed0b95283fbe", resourceCulture);
            }
        }
        
        internal static string _95b53806_5326_4d32_90b9_39f7c5556e8a {
            get {
                return ResourceManager.GetString("95b53806-5326-4d32-90b9-39f7c5556e8a", resourceCulture);
            }
        }
        
        internal static string _95b8280c_5226_4875_95d4_806251b90b46 {
            get {
                return ResourceManager.GetString("95b8280c-5226-4875-95d4-806251b90b46", resourceCulture);
            }
        }
        
        internal static string _95ca92cb_cb3d_4413_9961_bf73bda3f165 {
            get {
                return ResourceManager.GetString("95ca92cb-cb3d-4413-9961-bf73bda3f165", resourceCulture);
            }
        }
        
        internal static string _95f26074_d3dd_4002_ac79_69113147c268 {
            get {
                return ResourceManager.GetString("95f26074-d3dd-4002-ac79-69113147c268", resourceCulture);
            }
        }
        
        internal static string _95f6314b_b792_4701_9bda_6d48c15473b8 {
            get {
                return ResourceManager.GetString("95f6314b-b792-4701-9bda-6d48c15473b8", resourceCulture);
            }
        }
        
        internal static string _961446e1_23f6_4810_8744_828c596a813a {
            get {
                return ResourceManager.GetString("961446e1-23f6-4810-8744-828c596a813a", resourceCulture);
            }
        }
        
        internal static string _961693d6_8a3f_461f_87a9_d3a23f303bf6 {
            get {
                return ResourceManager.GetString("961693d6-8a3f-461f-87a9-d3a23f303bf6", resourceCulture);
            }
        }
        
        internal static string _96193461_6eaa_4c04_a946_c29fa3bb0120 {
            get {
                return ResourceManager.GetString("96193461-6eaa-4c04-a946-c29fa3bb0120", resourceCulture);
            }
        }
        
        internal static string _9624de17_cb3c_4308_a20f_5c94993bd6c7 {
            get {
                return ResourceManager.GetString("9624de17-cb3c-4308-a20f-5c94993bd6c7", resourceCulture);
            }
        }
        
        internal static string _962a4cc8_0e00_4efd_ae75_0fea65322829 {
            get {
                return ResourceManager.GetString("962a4cc8-0e00-4efd-ae75-0fea65322829", resourceCulture);
            }
        }
        
        internal static string _962e77c5_b32d_4631_8320_06e27e79a06e {
            get {
                return ResourceManager.GetString("962e77c5-b32d-4631-8320-06e27e79a06e", resourceCulture);
            }
        }
        
        internal static string _96484ec1_1caa_4c38_bf07_682c11e726fb {
            get {
                return ResourceManager.GetString("96484ec1-1caa-4c38-bf07-682c11e726fb", resourceCulture);
            }
        }
        
        internal static string _964d7fb4_2cc7_41fd_98de_d16a435da659 {
            get {
                return ResourceManager.GetString("964d7fb4-2cc7-41fd-98de-d16a435da659", resourceCulture);
            }
        }
        
        internal static string _96516d2b_c8b7_4710_9a1b_239c0655a44b {
            get {
                return ResourceManager.GetString("96516d2b-c8b7-4710-9a1b-239c0655a44b", resourceCulture);
            }
        }
        
        internal static string _96571494_3178_47e9_af8d_1cc18a1065d3 {
            get {
                return ResourceManager.GetString("96571494-3178-47e9-af8d-1cc18a1065d3", resourceCulture);
            }
        }
        
        internal static string _965cb5d9_6905_498c_92e4_c2dba6d123b2 {
            get {
                return ResourceManager.GetString("965cb5d9-6905-498c-92e4-c2dba6d123b2", resourceCulture);
            }
        }
        
        internal static string _9660492f_c353_4015_baa6_b4db14d86bc2 {
            get {
                return ResourceManager.GetString("9660492f-c353-4015-baa6-b4db14d86bc2", resourceCulture);
            }
        }
        
        internal static string _96626eb4_1d42_495b_ab51_8ebb851caf1a {
            get {
                return ResourceManager.GetString("96626eb4-1d42-495b-ab51-8ebb851caf1a", resourceCulture);
            }
        }
        
        internal static string _96630035_34e0_4307_a3ca_eeea4a669182 {
            get {
                return ResourceManager.GetString("96630035-34e0-4307-a3ca-eeea4a669182", resourceCulture);
            }
        }
        
        internal static string _9673a9a3_0037_41b8_ae26_bb06c1011c31 {
            get {
                return ResourceManager.GetString("9673a9a3-0037-41b8-ae26-bb06c1011c31", resourceCulture);
            }
        }
        
        internal static string _9677083c_640e_4e53_a0fb_492433ba44c0 {
            get {
                return ResourceManager.GetString("9677083c-640e-4e53-a0fb-492433ba44c0", resourceCulture);
            }
        }
        
        internal static string _96785041_16b2_4cdd_8509_1f4bf1e2556f {
            get {
                return ResourceManager.GetString("96785041-16b2-4cdd-8509-1f4bf1e2556f", resourceCulture);
            }
        }
        
        internal static string _9678a18e_24ee_4de5_8258_0e84b319e026 {
            get {
                return ResourceManager.GetString("9678a18e-24ee-4de5-8258-0e84b319e026", resourceCulture);
            }
        }
        
        internal static string _967d7e26_6749_4c59_a80a_5aaf30353cb7 {
            get {
                return ResourceManager.GetString("967d7e26-6749-4c59-a80a-5aaf30353cb7", resourceCulture);
            }
        }
        
        internal static string _9690aa52_cc70_445d_9836_99eed6439ae0 {
            get {
                return ResourceManager.GetString("9690aa52-cc70-445d-9836-99eed6439ae0", resourceCulture);
            }
        }
        
        internal static string _969dad76_3bff_4299_bdf2_be34d7fe332e {
            get {
                return ResourceManager.GetString("969dad76-3bff-4299-bdf2-be34d7fe332e", resourceCulture);
            }
        }
        
        internal static string _96a24f70_cf64_4d70_8e28_b36392127f33 {
            get {
                return ResourceManager.GetString("96a24f70-cf64-4d70-8e28-b36392127f33", resourceCulture);
            }
        }
        
        internal static string _96a3156e_7b16_4d32_b6ef_e693ccbefe85 {
            get {
                return ResourceManager.GetString("96a3156e-7b16-4d32-b6ef-e693ccbefe85", resourceCulture);
            }
        }
        
        internal static string _96a50942_6e57_4046_a7b0_367b3aff1c4c {
            get {
                return ResourceManager.GetString("96a50942-6e57-4046-a7b0-367b3aff1c4c", resourceCulture);
            }
        }
        
        internal static string _96a86f35_ef14_4aea_8394_74f9189b0990 {
            get {
                return ResourceManager.GetString("96a86f35-ef14-4aea-8394-74f9189b0990", resourceCulture);
            }
        }
        
        internal static string _96aa514a_29f3_4430_9a65_2eb7183f9b69 {
            get {
                return ResourceManager.GetString("96aa514a-29f3-4430-9a65-2eb7183f9b69", resourceCulture);
            }
        }
        
        internal static string _96b2be59_72d9_47e3_bc68_9658de750881 {
            get {
                return ResourceManager.GetString("96b2be59-72d9-47e3-bc68-9658de750881", resourceCulture);
            }
        }
        
        internal static string _96b54fd5_07ca_4073_8ed7_62662333567b {
            get {
                return ResourceManager.GetString("96b54fd5-07ca-4073-8ed7-62662333567b", resourceCulture);
            }
        }
        
        internal static string _96b78894_f466_4d26_a0f6_286494c97272 {
            get {
                return ResourceManager.GetString("96b78894-f466-4d26-a0f6-286494c97272", resourceCulture);
            }
        }
        
        internal static string _96b9bda6_d8ae_4f39_a4a0_f7b3f1eb3ebc {
            get {
                return ResourceManager.GetString("96b9bda6-d8ae-4f39-a4a0-f7b3f1eb3ebc", resourceCulture);
            }
        }
        
        internal static string _96ba09a4_f517_4a9a_919b_ab3fb8bd4c61 {
            get {
                return ResourceManager.GetString("96ba09a4-f517-4a9a-919b-ab3fb8bd4c61", resourceCulture);
            }
        }
        
        internal static string _96badad3_2619_4e27_91fb_1ccb019e7a3b {
            get {
                return ResourceManager.GetString("96badad3-2619-4e27-91fb-1ccb019e7a3b", resourceCulture);
            }
        }
        
        internal static string _96bf6c79_aff0_4fb6_82ba_dcafd0eea319 {
            get {
                return ResourceManager.GetString("96bf6c79-aff0-4fb6-82ba-dcafd0eea319", resourceCulture);
            }
        }
        
        internal static string _96c30e4b_e75b_4f8d_a04b_79d7e6f06f85 {
            get {
                return ResourceManager.GetString("96c30e4b-e75b-4f8d-a04b-79d7e6f06f85", resourceCulture);
            }
        }
        
        internal static string _96c99de7_01bf_44d9_b5af_e3fd79934e57 {
            get {
                return ResourceManager.GetString("96c99de7-01bf-44d9-b5af-e3fd79934e57", resourceCulture);
            }
        }
        
        internal static string _96cc153e_4272_4e45_a458_d07645c8cb40 {
            get {
                return ResourceManager.GetString("96cc153e-4272-4e45-a458-d07645c8cb40", resourceCulture);
            }
        }
        
        internal static string _96cc26ad_9e58_434f_9991_f95212a1c7d0 {
            get {
                return ResourceManager.GetString("96cc26ad-9e58-434f-9991-f95212a1c7d0", resourceCulture);
            }
        }
        
        internal static string _96e42b49_5c16_4928_827a_6dad31552525 {
            get {
                return ResourceManager.GetString("96e42b49-5c16-4928-827a-6dad31552525", resourceCulture);
            }
        }
        
        internal static string _96eb1a15_bb2e_4b2e_8ca6_4aa1ea1c1668 {
            get {
                return ResourceManager.GetString("96eb1a15-bb2e-4b2e-8ca6-4aa1ea1c1668", resourceCulture);
            }
        }
        
        internal static string _96ef8f5d_d913_48ef_b102_272249a5bf9d {
            get {
                return ResourceManager.GetString("96ef8f5d-d913-48ef-b102-272249a5bf9d", resourceCulture);
            }
        }
        
        internal static string _96f234c4_bc64_4bbc_8720_a4ba2d8ab763 {
            get {
                return ResourceManager.GetString("96f234c4-bc64-4bbc-8720-a4ba2d8ab763", resourceCulture);
            }
        }
        
        internal static string _96fc8900_e4bb_478f_8b9e_c8f7d2b8f173 {
            get {
                return ResourceManager.GetString("96fc8900-e4bb-478f-8b9e-c8f7d2b8f173", resourceCulture);
            }
        }
        
        internal static string _9700db6b_ad52_4044_b64a_ba040731b1b0 {
            get {
                return ResourceManager.GetString("9700db6b-ad52-4044-b64a-ba040731b1b0", resourceCulture);
            }
        }
        
        internal static string _9703db1f_ca30_4bc4_8947_6130fc22d4d4 {
            get {
                return ResourceManager.GetString("9703db1f-ca30-4bc4-8947-6130fc22d4d4", resourceCulture);
            }
        }
        
        internal static string _97042816_b2af_45e6_bf9d_c64c6ed93934 {
            get {
                return ResourceManager.GetString("97042816-b2af-45e6-bf9d-c64c6ed93934", resourceCulture);
            }
        }
        
        internal static string _97099ec2_5cd7_48e4_bd95_0e30cad019eb {
            get {
                return ResourceManager.GetString("97099ec2-5cd7-48e4-bd95-0e30cad019eb", resourceCulture);
            }
        }
        
        internal static string _970d0e15_2996_43af_93de_428fe67191f0 {
            get {
                return ResourceManager.GetString("970d0e15-2996-43af-93de-428fe67191f0", resourceCulture);
            }
        }
        
        internal static string _970e5e93_3dfd_49eb_987f_69a3b44e39f6 {
            get {
                return ResourceManager.GetString("970e5e93-3dfd-49eb-987f-69a3b44e39f6", resourceCulture);
            }
        }
        
        internal static string _971ba109_c653_454f_afd9_cf2497e1a451 {
            get {
                return ResourceManager.GetString("971ba109-c653-454f-afd9-cf2497e1a451", resourceCulture);
            }
        }
        
        internal static string _9721a967_10fa_4203_a0bd_4cc678ce2490 {
            get {
                return ResourceManager.GetString("9721a967-10fa-4203-a0bd-4cc678ce2490", resourceCulture);
            }
        }
        
        internal static string _9727c91c_4838_4ded_9e20_14c02d773899 {
            get {
                return ResourceManager.GetString("9727c91c-4838-4ded-9e20-14c02d773899", resourceCulture);
            }
        }
        
        internal static string _9727d430_1811_42fc_8f44_0cbc7f7c7667 {
            get {
                return ResourceManager.GetString("9727d430-1811-42fc-8f44-0cbc7f7c7667", resourceCulture);
            }
        }
        
        internal static string _972d40f9_09a1_43a5_8f36_3f9857da2b81 {
            get {
                return ResourceManager.GetString("972d40f9-09a1-43a5-8f36-3f9857da2b81", resourceCulture);
            }
        }
        
        internal static string _9733146b_dfc2_49f7_bbba_cb66eda8ec1d {
            get {
                return ResourceManager.GetString("9733146b-dfc2-49f7-bbba-cb66eda8ec1d", resourceCulture);
            }
        }
        
        internal static string _97349e68_02c7_4f9d_ab87_58ed99578d89 {
            get {
                return ResourceManager.GetString("97349e68-02c7-4f9d-ab87-58ed99578d89", resourceCulture);
            }
        }
        
        internal static string _9737e74e_fa7e_4a2f_a3cc_619f188df0ed {
            get {
                return ResourceManager.GetString("9737e74e-fa7e-4a2f-a3cc-619f188df0ed", resourceCulture);
            }
        }
        
        internal static string _973fa2cd_fb67_4744_9e3d_d842227a8ff4 {
            get {
                return ResourceManager.GetString("973fa2cd-fb67-4744-9e3d-d842227a8ff4", resourceCulture);
            }
        }
        
        internal static string _974e5530_a306_42fc_b835_a2a39c4ca2fc {
            get {
                return ResourceManager.GetString("974e5530-a306-42fc-b835-a2a39c4ca2fc", resourceCulture);
            }
        }
        
        internal static string _9755c1c2_336e_4257_ab16_5fd3961a277d {
            get {
                return ResourceManager.GetString("9755c1c2-336e-4257-ab16-5fd3961a277d", resourceCulture);
            }
        }
        
        internal static string _97675897_65ab_4946_a9da_3a36cb396633 {
            get {
                return ResourceManager.GetString("97675897-65ab-4946-a9da-3a36cb396633", resourceCulture);
            }
        }
        
        internal static string _976d5961_ff72_4dca_a04a_c6399628946b {
            get {
                return ResourceManager.GetString("976d5961-ff72-4dca-a04a-c6399628946b", resourceCulture);
            }
        }
        
        internal static string _976ee1f7_27be_4af7_8535_6bb4dc375f78 {
            get {
                return ResourceManager.GetString("976ee1f7-27be-4af7-8535-6bb4dc375f78", resourceCulture);
            }
        }
        
        internal static string _977a2ced_cc99_478a_be5d_079f8a2c4085 {
            get {
                return ResourceManager.GetString("977a2ced-cc99-478a-be5d-079f8a2c4085", resourceCulture);
            }
        }
        
        internal static string _977dd46b_24a2_4487_ace8_f080a7150dda {
            get {
                return ResourceManager.GetString("977dd46b-24a2-4487-ace8-f080a7150dda", resourceCulture);
            }
        }
        
        internal static string _9785f0ac_9f6f_4ebf_b00e_5371626e8d77 {
            get {
                return ResourceManager.GetString("9785f0ac-9f6f-4ebf-b00e-5371626e8d77", resourceCulture);
            }
        }
    }
}
