namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _70b2455e_5d2c_49ad_a290_ed95691e3ee5 {
            get {
                return ResourceManager.GetString("70b2455e-5d2c-49ad-a290-ed95691e3ee5", resourceCulture);
            }
        }
        
        internal static string _70b4d6c4_26e7_4e88_8846_72ecf32baac3 {
            get {
                return ResourceManager.GetString("70b4d6c4-26e7-4e88-8846-72ecf32baac3", resourceCulture);
            }
        }
        
        internal static string _70bb4ed9_1bd1_411d_945f_eb653643b318 {
            get {
                return ResourceManager.GetString("70bb4ed9-1bd1-411d-945f-eb653643b318", resourceCulture);
            }
        }
        
        internal static string _70bcb237_e0b3_4fbd_ba2e_bf57637a5879 {
            get {
                return ResourceManager.GetString("70bcb237-e0b3-4fbd-ba2e-bf57637a5879", resourceCulture);
            }
        }
        
        internal static string _70c2b6ad_5c8e_49ca_be41_e3458ea2b72a {
            get {
                return ResourceManager.GetString("70c2b6ad-5c8e-49ca-be41-e3458ea2b72a", resourceCulture);
            }
        }
        
        internal static string _70d1f64b_b07c_4eaf_83d3_e73fbebf5d92 {
            get {
                return ResourceManager.GetString("70d1f64b-b07c-4eaf-83d3-e73fbebf5d92", resourceCulture);
            }
        }
        
        internal static string _70d49b6b_176e_4b12_ab86_f02e302aaad3 {
            get {
                return ResourceManager.GetString("70d49b6b-176e-4b12-ab86-f02e302aaad3", resourceCulture);
            }
        }
        
        internal static string _70dc025e_c2ca_4eed_8286_9fd8e5275563 {
            get {
                return ResourceManager.GetString("70dc025e-c2ca-4eed-8286-9fd8e5275563", resourceCulture);
            }
        }
        
        internal static string _70e02661_281c_4e40_9af1_f27ca9c56210 {
            get {
                return ResourceManager.GetString("70e02661-281c-4e40-9af1-f27ca9c56210", resourceCulture);
            }
        }
        
        internal static string _70e89ee6_dbd0_4885_b7f4_5812ed5355b4 {
            get {
                return ResourceManager.GetString("70e89ee6-dbd0-4885-b7f4-5812ed5355b4", resourceCulture);
            }
        }
        
        internal static string _70f82828_2923_44e3_afd1_255a9b9503b1 {
            get {
                return ResourceManager.GetString("70f82828-2923-44e3-afd1-255a9b9503b1", resourceCulture);
            }
        }
        
        internal static string _71157a2a_75ea_4e14_b084_d6f2005d29d1 {
            get {
                return ResourceManager.GetString("71157a2a-75ea-4e14-b084-d6f2005d29d1", resourceCulture);
            }
        }
        
        internal static string _711acc0a_bc95_4cb7_bd4c_6676b95c3dd8 {
            get {
                return ResourceManager.GetString("711acc0a-bc95-4cb7-bd4c-6676b95c3dd8", resourceCulture);
            }
        }
        
        internal static string _71278c59_b8fb_4b21_925d_b0ef115d719c {
            get {
                return ResourceManager.GetString("71278c59-b8fb-4b21-925d-b0ef115d719c", resourceCulture);
            }
        }
        
        internal static string _71384d13_4ad8_43d8_ba6b_6f3c0c9eadff {
            get {
                return ResourceManager.GetString("71384d13-4ad8-43d8-ba6b-6f3c0c9eadff", resourceCulture);
            }
        }
        
        internal static string _713a6ed2_dadc_44dc_abf1_fcadafca8226 {
            get {
                return ResourceManager.GetString("713a6ed2-dadc-44dc-abf1-fcadafca8226", resourceCulture);
            }
        }
        
        internal static string _714fc646_5c64_4573_982b_f6c09b14a4e1 {
            get {
                return ResourceManager.GetString("714fc646-5c64-4573-982b-f6c09b14a4e1", resourceCulture);
            }
        }
        
        internal static string _7152df27_2c08_4117_9edb_48faf1f16744 {
            get {
                return ResourceManager.GetString("7152df27-2c08-4117-9edb-48faf1f16744", resourceCulture);
            }
        }
        
        internal static string _71564e62_8485_4d49_a218_a057f01d25a7 {
            get {
                return ResourceManager.GetString("71564e62-8485-4d49-a218-a057f01d25a7", resourceCulture);
            }
        }
        
        internal static string _715da881_9317_4d74_a187_27ee69f6f41a {
            get {
                return ResourceManager.GetString("715da881-9317-4d74-a187-27ee69f6f41a", resourceCulture);
            }
        }
        
        internal static string _716b9c37_e023_4a6f_bda7_8815b8a326d1 {
            get {
                return ResourceManager.GetString("716b9c37-e023-4a6f-bda7-8815b8a326d1", resourceCulture);
            }
        }
        
        internal static string _716f806c_4f8d_4bd5_82f5_1c53055776c4 {
            get {
                return ResourceManager.GetString("716f806c-4f8d-4bd5-82f5-1c53055776c4", resourceCulture);
            }
        }
        
        internal static string _71719f07_6348_4d60_8950_a46573d14a68 {
            get {
                return ResourceManager.GetString("71719f07-6348-4d60-8950-a46573d14a68", resourceCulture);
            }
        }
        
        internal static string _71769eea_6145_4ced_aade_5cf9e0c8ea77 {
            get {
                return ResourceManager.GetString("71769eea-6145-4ced-aade-5cf9e0c8ea77", resourceCulture);
            }
        }
        
        internal static string _717734ee_8c14_4f81_bfa2_3ff13c09ef97 {
            get {
                return ResourceManager.GetString("717734ee-8c14-4f81-bfa2-3ff13c09ef97", resourceCulture);
            }
        }
        
        internal static string _717c4e17_f55b_4c64_b54d_514e23a8041f {
            get {
                return ResourceManager.GetString("717c4e17-f55b-4c64-b54d-514e23a8041f", resourceCulture);
            }
        }
        
        internal static string _7184658a_3c5a_4e08_afa9_e01376f0cf22 {
            get {
                return ResourceManager.GetString("7184658a-3c5a-4e08-afa9-e01376f0cf22", resourceCulture);
            }
        }
        
        internal static string _718deced_af91_487b_b7cc_111c5b09e0a5 {
            get {
                return ResourceManager.GetString("718deced-af91-487b-b7cc-111c5b09e0a5", resourceCulture);
            }
        }
        
        internal static string _718ef8c4_45d0_4cc8_ad33_bc38a5820a95 {
            get {
                return ResourceManager.GetString("718ef8c4-45d0-4cc8-ad33-bc38a5820a95", resourceCulture);
            }
        }
        
        internal static string _71905577_b593_4707_87e2_31757d7e95ba {
            get {
                return ResourceManager.GetString("71905577-b593-4707-87e2-31757d7e95ba", resourceCulture);
            }
        }
        
        internal static string _7192d0ee_6274_4d93_bb3c_733df4a86a60 {
            get {
                return ResourceManager.GetString("7192d0ee-6274-4d93-bb3c-733df4a86a60", resourceCulture);
            }
        }
        
        internal static string _7195d7c5_949a_4561_a039_37b1784553c6 {
            get {
                return ResourceManager.GetString("7195d7c5-949a-4561-a039-37b1784553c6", resourceCulture);
            }
        }
        
        internal static string _719b3978_a1b5_4099_bdf9_ccce4e1876e3 {
            get {
                return ResourceManager.GetString("719b3978-a1b5-4099-bdf9-ccce4e1876e3", resourceCulture);
            }
        }
        
        internal static string _719b3ed5_d26e_452a_b72c_797c5ccd14aa {
            get {
                return ResourceManager.GetString("719b3ed5-d26e-452a-b72c-797c5ccd14aa", resourceCulture);
            }
        }
        
        internal static string _719eab73_f70e_4d30_8034_0e172956f50d {
            get {
                return ResourceManager.GetString("719eab73-f70e-4d30-8034-0e172956f50d", resourceCulture);
            }
        }
        
        internal static string _71a066d8_f09a_4172_a5ae_6ea0191f3d04 {
            get {
                return ResourceManager.GetString("71a066d8-f09a-4172-a5ae-6ea0191f3d04", resourceCulture);
            }
        }
        
        internal static string _71a0ea09_1ad3_4c27_8ace_7a58a3e3d402 {
            get {
                return ResourceManager.GetString("71a0ea09-1ad3-4c27-8ace-7a58a3e3d402", resourceCulture);
            }
        }
        
        internal static string _71a67b39_33ac_4799_b883_7a112668796a {
            get {
                return ResourceManager.GetString("71a67b39-33ac-4799-b883-7a112668796a", resourceCulture);
            }
        }
        
        internal static string _71a74b16_05ee_4ef8_8804_17fe4e958cd7 {
            get {
                return ResourceManager.GetString("71a74b16-05ee-4ef8-8804-17fe4e958cd7", resourceCulture);
            }
        }
        
        internal static string _71aa55f3_dae1_46eb_b874_89fa8295857c {
            get {
                return ResourceManager.GetString("71aa55f3-dae1-46eb-b874-89fa8295857c", resourceCulture);
            }
        }
        
        internal static string _71add108_58c7_4ec1_86f0_7cb72e803e1a {
            get {
                return ResourceManager.GetString("71add108-58c7-4ec1-86f0-7cb72e803e1a", resourceCulture);
            }
        }
        
        internal static string _71ae732b_3686_4669_8551_18cf36f90178 {
            get {
                return ResourceManager.GetString("71ae732b-3686-4669-8551-18cf36f90178", resourceCulture);
            }
        }
        
        internal static string _71b5e2b1_ceb7_4b2c_9ae8_2cd29e5606f2 {
            get {
                return ResourceManager.GetString("71b5e2b1-ceb7-4b2c-9ae8-2cd29e5606f2", resourceCulture);
            }
        }
        
        internal static string _71b8f91c_cd9e_4b60_be7b_f697dc442646 {
            get {
                return ResourceManager.GetString("71b8f91c-cd9e-4b60-be7b-f697dc442646", resourceCulture);
            }
        }
        
        internal static string _71ba0155_1291_4c59_af40_01cb389095c4 {
            get {
                return ResourceManager.GetString("71ba0155-1291-4c59-af40-01cb389095c4", resourceCulture);
            }
        }
        
        internal static string _71bab7e9_9bfe_4c25_98fc_bafc25e9ce82 {
            get {
                return ResourceManager.GetString("71bab7e9-9bfe-4c25-98fc-bafc25e9ce82", resourceCulture);
            }
        }
        
        internal static string _71bf9fcb_aa68_40d3_b418_46177408451e {
            get {
                return ResourceManager.GetString("71bf9fcb-aa68-40d3-b418-46177408451e", resourceCulture);
            }
        }
        
        internal static string _71c4a324_6c3a_4f5c_84f3_50e9d39ceb2c {
            get {
                return ResourceManager.GetString("71c4a324-6c3a-4f5c-84f3-50e9d39ceb2c", resourceCulture);
            }
        }
        
        internal static string _71cc86c3_f357_4ff6_bcb4_16d13f0a6770 {
            get {
                return ResourceManager.GetString("71cc86c3-f357-4ff6-bcb4-16d13f0a6770", resourceCulture);
            }
        }
        
        internal static string _71d853e8_d360_478d_a597_4c20a2a4e395 {
            get {
                return ResourceManager.GetString("71d853e8-d360-478d-a597-4c20a2a4e395", resourceCulture);
            }
        }
        
        internal static string _71dcd4d8_b79c_4206_9600_749b0366c1ed {
            get {
                return ResourceManager.GetString("71dcd4d8-b79c-4206-9600-749b0366c1ed", resourceCulture);
            }
        }
        
        internal static string _71de00c0_fe8c_4c9a_8ede_78c8ca7c42e9 {
            get {
                return ResourceManager.GetString("71de00c0-fe8c-4c9a-8ede-78c8ca7c42e9", resourceCulture);
            }
        }
        
        internal static string _71e1bc4e_b3fe_48db_a562_6c6769ada85b {
            get {
                return ResourceManager.GetString("71e1bc4e-b3fe-48db-a562-6c6769ada85b", resourceCulture);
            }
        }
        
        internal static string _71e52219_beec_4d2a_8106_d02231e3f457 {
            get {
                return ResourceManager.GetString("71e52219-beec-4d2a-8106-d02231e3f457", resourceCulture);
            }
        }
        
        internal static string _71eb96cc_5820_41b6_9032_f66b13c096d0 {
            get {
                return ResourceManager.GetString("71eb96cc-5820-41b6-9032-f66b13c096d0", resourceCulture);
            }
        }
        
        internal static string _71fd7896_5133_4785_a5bb_26c655c0b456 {
            get {
                return ResourceManager.GetString("71fd7896-5133-4785-a5bb-26c655c0b456", resourceCulture);
            }
        }
        
        internal static string _7200a3a2_29f4_4c66_a2cf_1b6fbb9a2e87 {
            get {
                return ResourceManager.GetString("7200a3a2-29f4-4c66-a2cf-1b6fbb9a2e87", resourceCulture);
            }
        }
        
        internal static string _720432a4_3edd_4126_b3ea_a85339dc8401 {
            get {
                return ResourceManager.GetString("720432a4-3edd-4126-b3ea-a85339dc8401", resourceCulture);
            }
        }
        
        internal static string _7206f15d_ec24_4022_b13f_37e5e55e3d61 {
            get {
                return ResourceManager.GetString("7206f15d-ec24-4022-b13f-37e5e55e3d61", resourceCulture);
            }
        }
        
        internal static string _7209f8a9_1865_4a32_bca7_1422848f5ef8 {
            get {
                return ResourceManager.GetString("7209f8a9-1865-4a32-bca7-1422848f5ef8", resourceCulture);
            }
        }
        
        internal static string _720ffe9d_0524_44be_9ec1_750217d470b1 {
            get {
                return ResourceManager.GetString("720ffe9d-0524-44be-9ec1-750217d470b1", resourceCulture);
            }
        }
        
        internal static string _72170452_719b_4720_b3e3_4f77d056e1dc {
            get {
                return ResourceManager.GetString("72170452-719b-4720-b3e3-4f77d056e1dc", resourceCulture);
            }
        }
        
        internal static string _7220b9ec_7e14_4cb7_a3f3_37d1c0bbd6c9 {
            get {
                return ResourceManager.GetString("7220b9ec-7e14-4cb7-a3f3-37d1c0bbd6c9", resourceCulture);
            }
        }
        
        internal static string _7222f01a_27ca_4bd9_bd43_19ca246f8dd7 {
            get {
                return ResourceManager.GetString("7222f01a-27ca-4bd9-bd43-19ca246f8dd7", resourceCulture);
            }
        }
        
        internal static string _7228de55_dc35_4ca8_9c87_8b2b01bc1211 {
            get {
                return ResourceManager.GetString("7228de55-dc35-4ca8-9c87-8b2b01bc1211", resourceCulture);
            }
        }
        
        internal static string _7236cd22_5405_4a61_bd6d_176c12364bfd {
            get {
                return ResourceManager.GetString("7236cd22-5405-4a61-bd6d-176c12364bfd", resourceCulture);
            }
        }
        
        internal static string _723b70e6_c982_4964_b072_2786a2c9a6f1 {
            get {
                return ResourceManager.GetString("723b70e6-c982-4964-b072-2786a2c9a6f1", resourceCulture);
            }
        }
        
        internal static string _723eb208_ba07_4a12_91c7_b9495888d626 {
            get {
                return ResourceManager.GetString("723eb208-ba07-4a12-91c7-b9495888d626", resourceCulture);
            }
        }
        
        internal static string _72422e3f_f2ed_4f98_a4f9_8ccd279a8ba9 {
            get {
                return ResourceManager.GetString("72422e3f-f2ed-4f98-a4f9-8ccd279a8ba9", resourceCulture);
            }
        }
        
        internal static string _725b0598_093c_4f02_a85f_e8a153c169a1 {
            get {
                return ResourceManager.GetString("725b0598-093c-4f02-a85f-e8a153c169a1", resourceCulture);
            }
        }
        
        internal static string _725e77f6_f897_40ae_aa5b_fec816e5c819 {
            get {
                return ResourceManager.GetString("725e77f6-f897-40ae-aa5b-fec816e5c819", resourceCulture);
            }
        }
        
        internal static string _726241ab_7118_466f_a40c_3fcd6bb7ce2b {
            get {
                return ResourceManager.GetString("726241ab-7118-466f-a40c-3fcd6bb7ce2b", resourceCulture);
            }
        }
        
        internal static string _7263147f_6c36_4b78_8fb2_fbdda5d1a33f {
            get {
                return ResourceManager.GetString("7263147f-6c36-4b78-8fb2-fbdda5d1a33f", resourceCulture);
            }
        }
        
        internal static string _72632031_9783_49a2_a79e_06383f283630 {
            get {
                return ResourceManager.GetString("72632031-9783-49a2-a79e-06383f283630", resourceCulture);
            }
        }
        
        internal static string _72641105_16c4_4cc1_a8c2_22492700a123 {
            get {
                return ResourceManager.GetString("72641105-16c4-4cc1-a8c2-22492700a123", resourceCulture);
            }
        }
        
        internal static string _7265baf3_8770_4148_b644_5d74fa3edfd1 {
            get {
                return ResourceManager.GetString("7265baf3-8770-4148-b644-5d74fa3edfd1", resourceCulture);
            }
        }
        
        internal static string _726d5c92_a482_4f13_9b15_c758071285d0 {
            get {
                return ResourceManager.GetString("726d5c92-a482-4f13-9b15-c758071285d0", resourceCulture);
            }
        }
        
        internal static string _727193fb_405e_4655_a461_164e2c535011 {
            get {
                return ResourceManager.GetString("727193fb-405e-4655-a461-164e2c535011", resourceCulture);
            }
        }
        
        internal static string _7274b2a2_49d0_4720_8615_32ba440d7639 {
            get {
                return ResourceManager.GetString("7274b2a2-49d0-4720-8615-32ba440d7639", resourceCulture);
            }
        }
        
        internal static string _7282d1b7_d6f2_422e_a657_0c225143e4e2 {
            get {
                return ResourceManager.GetString("7282d1b7-d6f2-422e-a657-0c225143e4e2", resourceCulture);
            }
        }
        
        internal static string _728630cf_8614_4f99_a8e7_ab815fb2bbdc {
            get {
                return ResourceManager.GetString("728630cf-8614-4f99-a8e7-ab815fb2bbdc", resourceCulture);
            }
        }
        
        internal static string _7290bfe0_764f_4e15_ad70_6086c2c5afde {
            get {
                return ResourceManager.GetString("7290bfe0-764f-4e15-ad70-6086c2c5afde", resourceCulture);
            }
        }
        
        internal static string _72914105_75b3_433b_b489_f6fd31093386 {
            get {
                return ResourceManager.GetString("72914105-75b3-433b-b489-f6fd31093386", resourceCulture);
            }
        }
        
        internal static string _7295f769_eed4_44bc_ad03_a3529f8a14d2 {
            get {
                return ResourceManager.GetString("7295f769-eed4-44bc-ad03-a3529f8a14d2", resourceCulture);
            }
        }
        
        internal static string _7298f247_db57_4b15_a02c_88f524fd066b {
            get {
                return ResourceManager.GetString("7298f247-db57-4b15-a02c-88f524fd066b", resourceCulture);
            }
        }
        
        internal static string _729b9438_b395_4c10_9876_0f300fd96457 {
            get {
                return ResourceManager.GetString("729b9438-b395-4c10-9876-0f300fd96457", resourceCulture);
            }
        }
        
        internal static string _729daf8e_319a_4dae_88ba_e22d855abb4b {
            get {
                return ResourceManager.GetString("729daf8e-319a-4dae-88ba-e22d855abb4b", resourceCulture);
            }
        }
        
        internal static string _72b35e2a_7f0a_4fa2_aa30_2c5638e16924 {
            get {
                return ResourceManager.GetString("72b35e2a-7f0a-4fa2-aa30-2c5638e16924", resourceCulture);
            }
        }
        
        internal static string _72b53170_47b4_4efb_a8c3_aec5b9cb68d3 {
            get {
                return ResourceManager.GetString("72b53170-47b4-4efb-a8c3-aec5b9cb68d3", resourceCulture);
            }
        }
        
        internal static string _72b667f7_3f43_4988_8a86_4fc3f3f3b168 {
            get {
                return ResourceManager.GetString("72b667f7-3f43-4988-8a86-4fc3f3f3b168", resourceCulture);
            }
        }
        
        internal static string _72b6acc9_10e3_4634_ab4e_ab3e819648df {
            get {
                return ResourceManager.GetString("72b6acc9-10e3-4634-ab4e-ab3e819648df", resourceCulture);
            }
        }
        
        internal static string _72c8070c_a69b_4aea_94f5_544ab67105d3 {
            get {
                return ResourceManager.GetString("72c8070c-a69b-4aea-94f5-544ab67105d3", resourceCulture);
            }
        }
        
        internal static string _72ca01fe_9cd5_465b_bca6_ce79809f1cd2 {
            get {
                return ResourceManager.GetString("72ca01fe-9cd5-465b-bca6-ce79809f1cd2", resourceCulture);
            }
        }
        
        internal static string _72cc9672_0c09_49a5_8702_80f97e679a26 {
            get {
                return ResourceManager.GetString("72cc9672-0c09-49a5-8702-80f97e679a26", resourceCulture);
            }
        }
        
        internal static string _72ce0781_ce01_4bfd_ba0b_cd6a7f580ad8 {
            get {
                return ResourceManager.GetString("72ce0781-ce01-4bfd-ba0b-cd6a7f580ad8", resourceCulture);
            }
        }
        
        internal static string _72e55617_01ae_48b8_a972_560e0279a675 {
            get {
                return ResourceManager.GetString("72e55617-01ae-48b8-a972-560e0279a675", resourceCulture);
            }
        }
        
        internal static string _72eaea65_c6d8_4325_abe0_844eaab8e05a {
            get {
                return ResourceManager.GetString("72eaea65-c6d8-4325-abe0-844eaab8e05a", resourceCulture);
            }
        }
        
        internal static string _72eb99f5_6fbf_432d_a76f_45c3764668e2 {
            get {
                return ResourceManager.GetString("72eb99f5-6fbf-432d-a76f-45c3764668e2", resourceCulture);
            }
        }
        
        internal static string _72f12096_27d3_4131_a4fd_8cf4134e5e6a {
            get {
                return ResourceManager.GetString("72f12096-27d3-4131-a4fd-8cf4134e5e6a", resourceCulture);
            }
        }
        
        internal static string _72f5e45e_56af_476e_9050_1e7d58b11ebc {
            get {
                return ResourceManager.GetString("72f5e45e-56af-476e-9050-1e7d58b11ebc", resourceCulture);
            }
        }
        
        internal static string _72fcf37d_0ef7_4f02_8857_853bc05ac5f9 {
            get {
                return ResourceManager.GetString("72fcf37d-0ef7-4f02-8857-853bc05ac5f9", resourceCulture);
            }
        }
        
        internal static string _7309f42e_6fdf_4d1b_94f3_8a2149cf4cb8 {
            get {
                return ResourceManager.GetString("7309f42e-6fdf-4d1b-94f3-8a2149cf4cb8", resourceCulture);
            }
        }
        
        internal static string _730b9fca_d547_4744_816a_ce0e79dbebb4 {
            get {
                return ResourceManager.GetString("730b9fca-d547-4744-816a-ce0e79dbebb4", resourceCulture);
            }
        }
        
        internal static string _73123118_b5c5_4b48_b19a_7ba0df51dff9 {
            get {
                return ResourceManager.GetString("73123118-b5c5-4b48-b19a-7ba0df51dff9", resourceCulture);
            }
        }
        
        internal static string _7317fa60_41d4_4021_93ea_4bc7147e5309 {
            get {
                return ResourceManager.GetString("7317fa60-41d4-4021-93ea-4bc7147e5309", resourceCulture);
            }
        }
        
        internal static string _731e4298_b819_4ec2_8d67_7fd782ff1803 {
            get {
                return ResourceManager.GetString("731e4298-b819-4ec2-8d67-7fd782ff1803", resourceCulture);
            }
        }
        
        internal static string _73253d3a_2a1e_422f_8220_fc6d069fc1ba {
            get {
                return ResourceManager.GetString("73253d3a-2a1e-422f-8220-fc6d069fc1ba", resourceCulture);
            }
        }
        
        internal static string _7328730b_1e70_4b99_930a_e8266fba2856 {
            get {
                return ResourceManager.GetString("7328730b-1e70-4b99-930a-e8266fba2856", resourceCulture);
            }
        }
        
        internal static string _733736c6_0a6d_48d6_8b12_befcf1c4d9b4 {
            get {
                return ResourceManager.GetString("733736c6-0a6d-48d6-8b12-befcf1c4d9b4", resourceCulture);
            }
        }
        
        internal static string _73393d47_2914_4d3e_9d5a_112c6ccd6fe7 {
            get {
                return ResourceManager.GetString("73393d47-2914-4d3e-9d5a-112c6ccd6fe7", resourceCulture);
            }
        }
        
        internal static string _73455009_7277_458d_bcdf_683ad7b7933c {
            get {
                return ResourceManager.GetString("73455009-7277-458d-bcdf-683ad7b7933c", resourceCulture);
            }
        }
        
        internal static string _7348c255_7e8b_4fb0_b116_fefdc534e065 {
            get {
                return ResourceManager.GetString("7348c255-7e8b-4fb0-b116-fefdc534e065", resourceCulture);
            }
        }
        
        internal static string _734f217d_b8cb_47d6_bc2b_1a7e3adb3531 {
            get {
                return ResourceManager.GetString("734f217d-b8cb-47d6-bc2b-1a7e3adb3531", resourceCulture);
            }
        }
        
        internal static string _7352585d_680c_45af_a6fa_74c1c8434533 {
            get {
                return ResourceManager.GetString("7352585d-680c-45af-a6fa-74c1c8434533", resourceCulture);
            }
        }
        
        internal static string _7352e763_120b_4887_a69b_f0e1d76ca600 {
            get {
                return ResourceManager.GetString("7352e763-120b-4887-a69b-f0e1d76ca600", resourceCulture);
            }
        }
        
        internal static string _7356a675_0cbc_42a0_8f02_a452c3eb2556 {
            get {
                return ResourceManager.GetString("7356a675-0cbc-42a0-8f02-a452c3eb2556", resourceCulture);
            }
        }
        
        internal static string _735e7630_1f19_4d51_b868_55edae0464e5 {
            get {
                return ResourceManager.GetString("735e7630-1f19-4d51-b868-55edae0464e5", resourceCulture);
            }
        }
        
        internal static string _735f3e64_4c90_4875_afc3_273a01a6d157 {
            get {
                return ResourceManager.GetString("735f3e64-4c90-4875-afc3-273a01a6d157", resourceCulture);
            }
        }
        
        internal static string _7360f8fa_b548_49fa_af29_66d9e6c2ce56 {
            get {
                return ResourceManager.GetString("7360f8fa-b548-49fa-af29-66d9e6c2ce56", resourceCulture);
            }
        }
        
        internal static string _7361afe1_9fe4_420c_8a63_09deb0c73210 {
            get {
                return ResourceManager.GetString("7361afe1-9fe4-420c-8a63-09deb0c73210", resourceCulture);
            }
        }
        
        internal static string _73638e0d_feb9_434a_be95_adb44929891d {
            get {
                return ResourceManager.GetString("73638e0d-feb9-434a-be95-adb44929891d", resourceCulture);
            }
        }
        
        internal static string _73646f8e_9f8d_4a8c_b976_2e5dd4ac1eff {
            get {
                return ResourceManager.GetString("73646f8e-9f8d-4a8c-b976-2e5dd4ac1eff", resourceCulture);
            }
        }
        
        internal static string _737068d5_1e60_4402_a582_747b26cbfa69 {
            get {
                return ResourceManager.GetString("737068d5-1e60-4402-a582-747b26cbfa69", resourceCulture);
            }
        }
        
        internal static string _7371dbe9_aff5_4d71_ba7d_c79b338c417d {
            get {
                return ResourceManager.GetString("7371dbe9-aff5-4d71-ba7d-c79b338c417d", resourceCulture);
            }
        }
        
        internal static string _7374b8c6_3b5b_4103_9907_2c5455714544 {
            get {
                return ResourceManager.GetString("7374b8c6-3b5b-4103-9907-2c5455714544", resourceCulture);
            }
        }
        
        internal static string _737b54e6_d193_42c7_948b_2a2fcba7bbc6 {
            get {
                return ResourceManager.GetString("737b54e6-d193-42c7-948b-2a2fcba7bbc6", resourceCulture);
            }
        }
        
        internal static string _737d7ce8_61ce_4568_98e3_77193f4364b4 {
            get {
                return ResourceManager.GetString("737d7ce8-61ce-4568-98e3-77193f4364b4", resourceCulture);
            }
        }
        
        internal static string _738276ef_132b_4488_a1ca_1093e355e404 {
            get {
                return ResourceManager.GetString("738276ef-132b-4488-a1ca-1093e355e404", resourceCulture);
            }
        }
        
        internal static string _7382846c_acca_451c_a758_fd7cb53457c5 {
            get {
                return ResourceManager.GetString("7382846c-acca-451c-a758-fd7cb53457c5", resourceCulture);
            }
        }
        
        internal static string _7388bc6e_95a4_4c47_85d1_a9da89454077 {
            get {
                return ResourceManager.GetString("7388bc6e-95a4-4c47-85d1-a9da89454077", resourceCulture);
            }
        }
        
        internal static string _739054cc_fd09_495a_875e_244e2b46c99a {
            get {
                return ResourceManager.GetString("739054cc-fd09-495a-875e-244e2b46c99a", resourceCulture);
            }
        }
        
        internal static string _7394891f_0765_4935_95c7_329c77eaaddb {
            get {
                return ResourceManager.GetString("7394891f-0765-4935-95c7-329c77eaaddb", resourceCulture);
            }
        }
        
        internal static string _73973878_e487_4af6_95af_d33e4db8ec5c {
            get {
                return ResourceManager.GetString("73973878-e487-4af6-95af-d33e4db8ec5c", resourceCulture);
            }
        }
        
        internal static string _7399e861_c533_4f3d_808d_2ad0cbbdd7d2 {
            get {
                return ResourceManager.GetString("7399e861-c533-4f3d-808d-2ad0cbbdd7d2", resourceCulture);
            }
        }
        
        internal static string _73a1a4b5_f90e_4d2f_9b39_6747eca36365 {
            get {
                return ResourceManager.GetString("73a1a4b5-f90e-4d2f-9b39-6747eca36365", resourceCulture);
            }
        }
        
        internal static string _73a2db04_f471_4d0e_8e2c_6bad7c54ea28 {
            get {
                return ResourceManager.GetString("73a2db04-f471-4d0e-8e2c-6bad7c54ea28", resourceCulture);
            }
        }
        
        internal static string _73ad8112_4eb4_40a9_85de_813e603a19d8 {
            get {
                return ResourceManager.GetString("73ad8112-4eb4-40a9-85de-813e603a19d8", resourceCulture);
            }
        }
        
        internal static string _73ba91f4_a8ef_4b77_9d81_38d2750d42ea {
            get {
                return ResourceManager.GetString("73ba91f4-a8ef-4b77-9d81-38d2750d42ea", resourceCulture);
            }
        }
        
        internal static string _73be4064_e16f_40b6_9f28_d18b8e871805 {
            get {
                return ResourceManager.GetString("73be4064-e16f-40b6-9f28-d18b8e871805", resourceCulture);
            }
        }
        
        internal static string _73bec108_b4b2_4abc_8ecc_8731c65f5fba {
            get {
                return ResourceManager.GetString("73bec108-b4b2-4abc-8ecc-8731c65f5fba", resourceCulture);
            }
        }
        
        internal static string _73c0ecf6_1020_403f_b573_5a85aee96beb {
            get {
                return ResourceManager.GetString("73c0ecf6-1020-403f-b573-5a85aee96beb", resourceCulture);
            }
        }
        
        internal static string _73c1464f_aa75_479e_ad73_6420c0608447 {
            get {
                return ResourceManager.GetString("73c1464f-aa75-479e-ad73-6420c0608447", resourceCulture);
            }
        }
        
        internal static string _73c4795f_44a5_4456_a6ab_2b738e342130 {
            get {
                return ResourceManager.GetString("73c4795f-44a5-4456-a6ab-2b738e342130", resourceCulture);
            }
        }
    }
}
