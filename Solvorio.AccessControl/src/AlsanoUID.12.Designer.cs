namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _2b43d1df_0896_4bb7_b732_3f3788fc5fd0 {
            get {
                return ResourceManager.GetString("2b43d1df-0896-4bb7-b732-3f3788fc5fd0", resourceCulture);
            }
        }
        
        internal static string _2b472435_dc41_4214_b96c_781a12d887c9 {
            get {
                return ResourceManager.GetString("2b472435-dc41-4214-b96c-781a12d887c9", resourceCulture);
            }
        }
        
        internal static string _2b4b1c51_098e_4754_b36c_62832811ac16 {
            get {
                return ResourceManager.GetString("2b4b1c51-098e-4754-b36c-62832811ac16", resourceCulture);
            }
        }
        
        internal static string _2b4fe28f_e207_463e_9f99_320a8f5fb213 {
            get {
                return ResourceManager.GetString("2b4fe28f-e207-463e-9f99-320a8f5fb213", resourceCulture);
            }
        }
        
        internal static string _2b52d315_1604_4e6b_b037_96cccec6d1a3 {
            get {
                return ResourceManager.GetString("2b52d315-1604-4e6b-b037-96cccec6d1a3", resourceCulture);
            }
        }
        
        internal static string _2b5572e2_e726_4b44_a19a_3408fc5d7740 {
            get {
                return ResourceManager.GetString("2b5572e2-e726-4b44-a19a-3408fc5d7740", resourceCulture);
            }
        }
        
        internal static string _2b577cf6_affd_4e39_80da_6764215b432d {
            get {
                return ResourceManager.GetString("2b577cf6-affd-4e39-80da-6764215b432d", resourceCulture);
            }
        }
        
        internal static string _2b64683e_535f_4983_8fe6_3373246a1b1e {
            get {
                return ResourceManager.GetString("2b64683e-535f-4983-8fe6-3373246a1b1e", resourceCulture);
            }
        }
        
        internal static string _2b6b5014_6034_4c63_98ba_38058ea54efe {
            get {
                return ResourceManager.GetString("2b6b5014-6034-4c63-98ba-38058ea54efe", resourceCulture);
            }
        }
        
        internal static string _2b6fedff_c77f_46d1_9e17_0c77bd57e1f6 {
            get {
                return ResourceManager.GetString("2b6fedff-c77f-46d1-9e17-0c77bd57e1f6", resourceCulture);
            }
        }
        
        internal static string _2b701c0c_377a_4a4a_9efc_9fb1952e111d {
            get {
                return ResourceManager.GetString("2b701c0c-377a-4a4a-9efc-9fb1952e111d", resourceCulture);
            }
        }
        
        internal static string _2b7891b0_a9d3_47a5_b0ec_90ff9ba272d2 {
            get {
                return ResourceManager.GetString("2b7891b0-a9d3-47a5-b0ec-90ff9ba272d2", resourceCulture);
            }
        }
        
        internal static string _2b874b04_ee20_4da7_959b_d9aa84d1daec {
            get {
                return ResourceManager.GetString("2b874b04-ee20-4da7-959b-d9aa84d1daec", resourceCulture);
            }
        }
        
        internal static string _2b888dc4_d2ed_48e8_a891_d604e1975c5d {
            get {
                return ResourceManager.GetString("2b888dc4-d2ed-48e8-a891-d604e1975c5d", resourceCulture);
            }
        }
        
        internal static string _2b89eba0_4419_41a6_a641_e1f3504f8690 {
            get {
                return ResourceManager.GetString("2b89eba0-4419-41a6-a641-e1f3504f8690", resourceCulture);
            }
        }
        
        internal static string _2b987cb2_10e9_4bf6_9fcb_22cea85b893d {
            get {
                return ResourceManager.GetString("2b987cb2-10e9-4bf6-9fcb-22cea85b893d", resourceCulture);
            }
        }
        
        internal static string _2b9ab622_a227_4e93_9b97_f446039d5527 {
            get {
                return ResourceManager.GetString("2b9ab622-a227-4e93-9b97-f446039d5527", resourceCulture);
            }
        }
        
        internal static string _2bc294b1_1771_4519_9b02_b1f1b99b54a2 {
            get {
                return ResourceManager.GetString("2bc294b1-1771-4519-9b02-b1f1b99b54a2", resourceCulture);
            }
        }
        
        internal static string _2bc9ae9e_c663_4498_94b4_a25d722ab267 {
            get {
                return ResourceManager.GetString("2bc9ae9e-c663-4498-94b4-a25d722ab267", resourceCulture);
            }
        }
        
        internal static string _2bca12a9_5f90_4c8b_85f9_eba7b1b061e1 {
            get {
                return ResourceManager.GetString("2bca12a9-5f90-4c8b-85f9-eba7b1b061e1", resourceCulture);
            }
        }
        
        internal static string _2bccc246_449c_48ed_a29e_4f6ab3935aae {
            get {
                return ResourceManager.GetString("2bccc246-449c-48ed-a29e-4f6ab3935aae", resourceCulture);
            }
        }
        
        internal static string _2bd52c6c_a60b_4c79_a593_51688b3670d7 {
            get {
                return ResourceManager.GetString("2bd52c6c-a60b-4c79-a593-51688b3670d7", resourceCulture);
            }
        }
        
        internal static string _2bde479b_b4e5_4918_b07f_71fa602295b3 {
            get {
                return ResourceManager.GetString("2bde479b-b4e5-4918-b07f-71fa602295b3", resourceCulture);
            }
        }
        
        internal static string _2be80f87_6add_4ec2_8fbd_b8241858ab09 {
            get {
                return ResourceManager.GetString("2be80f87-6add-4ec2-8fbd-b8241858ab09", resourceCulture);
            }
        }
        
        internal static string _2be88791_3f1b_431d_882d_924e71d42a93 {
            get {
                return ResourceManager.GetString("2be88791-3f1b-431d-882d-924e71d42a93", resourceCulture);
            }
        }
        
        internal static string _2bf093cb_ae55_4888_b2a5_cdd3a837e6ac {
            get {
                return ResourceManager.GetString("2bf093cb-ae55-4888-b2a5-cdd3a837e6ac", resourceCulture);
            }
        }
        
        internal static string _2bf8a4db_7485_42c6_85d2_7f9475419afb {
            get {
                return ResourceManager.GetString("2bf8a4db-7485-42c6-85d2-7f9475419afb", resourceCulture);
            }
        }
        
        internal static string _2bffd88d_be5f_4e1c_8b28_96ed242aa719 {
            get {
                return ResourceManager.GetString("2bffd88d-be5f-4e1c-8b28-96ed242aa719", resourceCulture);
            }
        }
        
        internal static string _2c0a0406_98c8_43f3_8fa4_4aa6e97546b0 {
            get {
                return ResourceManager.GetString("2c0a0406-98c8-43f3-8fa4-4aa6e97546b0", resourceCulture);
            }
        }
        
        internal static string _2c0d7eb4_6b2a_421b_9985_f42dd4d76502 {
            get {
                return ResourceManager.GetString("2c0d7eb4-6b2a-421b-9985-f42dd4d76502", resourceCulture);
            }
        }
        
        internal static string _2c1050e0_b4bf_4005_9136_4da7a28f9edc {
            get {
                return ResourceManager.GetString("2c1050e0-b4bf-4005-9136-4da7a28f9edc", resourceCulture);
            }
        }
        
        internal static string _2c189bc2_e37e_478c_9209_8018513bd04a {
            get {
                return ResourceManager.GetString("2c189bc2-e37e-478c-9209-8018513bd04a", resourceCulture);
            }
        }
        
        internal static string _2c1bff62_59d6_4984_a79b_86d3186816ce {
            get {
                return ResourceManager.GetString("2c1bff62-59d6-4984-a79b-86d3186816ce", resourceCulture);
            }
        }
        
        internal static string _2c1f35bb_3122_47b5_a3ff_b9c154b2a270 {
            get {
                return ResourceManager.GetString("2c1f35bb-3122-47b5-a3ff-b9c154b2a270", resourceCulture);
            }
        }
        
        internal static string _2c23225a_583b_4bc7_a34f_9e5e4aea73bf {
            get {
                return ResourceManager.GetString("2c23225a-583b-4bc7-a34f-9e5e4aea73bf", resourceCulture);
            }
        }
        
        internal static string _2c265961_8dee_4d98_a804_c24283de45bb {
            get {
                return ResourceManager.GetString("2c265961-8dee-4d98-a804-c24283de45bb", resourceCulture);
            }
        }
        
        internal static string _2c2968ea_f034_4b3f_83f4_5c53ef04ac27 {
            get {
                return ResourceManager.GetString("2c2968ea-f034-4b3f-83f4-5c53ef04ac27", resourceCulture);
            }
        }
        
        internal static string _2c37583e_48fa_4388_98e9_26606eb721fe {
            get {
                return ResourceManager.GetString("2c37583e-48fa-4388-98e9-26606eb721fe", resourceCulture);
            }
        }
        
        internal static string _2c386954_d473_465f_b5fb_d1ad255b34d8 {
            get {
                return ResourceManager.GetString("2c386954-d473-465f-b5fb-d1ad255b34d8", resourceCulture);
            }
        }
        
        internal static string _2c391d3f_cdd3_4168_baac_803fd0306e40 {
            get {
                return ResourceManager.GetString("2c391d3f-cdd3-4168-baac-803fd0306e40", resourceCulture);
            }
        }
        
        internal static string _2c3936a5_eb3e_47c6_bc95_02e743a95457 {
            get {
                return ResourceManager.GetString("2c3936a5-eb3e-47c6-bc95-02e743a95457", resourceCulture);
            }
        }
        
        internal static string _2c3be30d_6638_442c_9793_74ebe426856d {
            get {
                return ResourceManager.GetString("2c3be30d-6638-442c-9793-74ebe426856d", resourceCulture);
            }
        }
        
        internal static string _2c3ff516_e09d_4bbc_90ca_ca39169d8291 {
            get {
                return ResourceManager.GetString("2c3ff516-e09d-4bbc-90ca-ca39169d8291", resourceCulture);
            }
        }
        
        internal static string _2c4bd9d9_04f4_42b7_b4f2_2caaf17c1a17 {
            get {
                return ResourceManager.GetString("2c4bd9d9-04f4-42b7-b4f2-2caaf17c1a17", resourceCulture);
            }
        }
        
        internal static string _2c55ac7c_c752_4ef8_81ce_485a86d11454 {
            get {
                return ResourceManager.GetString("2c55ac7c-c752-4ef8-81ce-485a86d11454", resourceCulture);
            }
        }
        
        internal static string _2c5687e8_711c_4290_a65e_f9e0c1090249 {
            get {
                return ResourceManager.GetString("2c5687e8-711c-4290-a65e-f9e0c1090249", resourceCulture);
            }
        }
        
        internal static string _2c71e2af_c247_47e5_bc87_e6adb5ca5b1e {
            get {
                return ResourceManager.GetString("2c71e2af-c247-47e5-bc87-e6adb5ca5b1e", resourceCulture);
            }
        }
        
        internal static string _2c72619a_dbd4_43e2_9e18_81c22858a15b {
            get {
                return ResourceManager.GetString("2c72619a-dbd4-43e2-9e18-81c22858a15b", resourceCulture);
            }
        }
        
        internal static string _2c7794c1_2be3_4cc3_ab69_318410114ae3 {
            get {
                return ResourceManager.GetString("2c7794c1-2be3-4cc3-ab69-318410114ae3", resourceCulture);
            }
        }
        
        internal static string _2c7d35bc_7d76_4611_bff7_e3c55d177c6c {
            get {
                return ResourceManager.GetString("2c7d35bc-7d76-4611-bff7-e3c55d177c6c", resourceCulture);
            }
        }
        
        internal static string _2c85b617_f0c1_4ae1_8841_302000ea8797 {
            get {
                return ResourceManager.GetString("2c85b617-f0c1-4ae1-8841-302000ea8797", resourceCulture);
            }
        }
        
        internal static string _2ca78297_9143_4604_b372_0ba8af1c0a0b {
            get {
                return ResourceManager.GetString("2ca78297-9143-4604-b372-0ba8af1c0a0b", resourceCulture);
            }
        }
        
        internal static string _2cb370cb_1266_423f_b7b1_6f21e568ddfb {
            get {
                return ResourceManager.GetString("2cb370cb-1266-423f-b7b1-6f21e568ddfb", resourceCulture);
            }
        }
        
        internal static string _2cc67ca0_e547_44ab_bd4b_14839719fca2 {
            get {
                return ResourceManager.GetString("2cc67ca0-e547-44ab-bd4b-14839719fca2", resourceCulture);
            }
        }
        
        internal static string _2cc94d62_96d8_405f_9f9b_0549e00ee9d5 {
            get {
                return ResourceManager.GetString("2cc94d62-96d8-405f-9f9b-0549e00ee9d5", resourceCulture);
            }
        }
        
        internal static string _2ccaca24_b34f_4dc9_9f53_aef8894db712 {
            get {
                return ResourceManager.GetString("2ccaca24-b34f-4dc9-9f53-aef8894db712", resourceCulture);
            }
        }
        
        internal static string _2ccb9ca6_7d8d_46a8_b7c0_618310ad520d {
            get {
                return ResourceManager.GetString("2ccb9ca6-7d8d-46a8-b7c0-618310ad520d", resourceCulture);
            }
        }
        
        internal static string _2ccd43cc_648d_4337_9832_e4e65dda96a9 {
            get {
                return ResourceManager.GetString("2ccd43cc-648d-4337-9832-e4e65dda96a9", resourceCulture);
            }
        }
        
        internal static string _2cd3e72b_f0a3_4bf8_92de_a2f3ec36e5ce {
            get {
                return ResourceManager.GetString("2cd3e72b-f0a3-4bf8-92de-a2f3ec36e5ce", resourceCulture);
            }
        }
        
        internal static string _2cdf748f_f5c7_4337_a1d8_3aa36c128fc6 {
            get {
                return ResourceManager.GetString("2cdf748f-f5c7-4337-a1d8-3aa36c128fc6", resourceCulture);
            }
        }
        
        internal static string _2ce42608_edf4_4132_a1ec_b11248ecf4c3 {
            get {
                return ResourceManager.GetString("2ce42608-edf4-4132-a1ec-b11248ecf4c3", resourceCulture);
            }
        }
        
        internal static string _2ce895c7_d456_4e87_aa7e_a7b2423514e6 {
            get {
                return ResourceManager.GetString("2ce895c7-d456-4e87-aa7e-a7b2423514e6", resourceCulture);
            }
        }
        
        internal static string _2ce8d36b_93d4_43a8_b8ea_f1b2db03d7a2 {
            get {
                return ResourceManager.GetString("2ce8d36b-93d4-43a8-b8ea-f1b2db03d7a2", resourceCulture);
            }
        }
        
        internal static string _2cf55be2_b5d2_49c4_8532_e6a9713fc1d8 {
            get {
                return ResourceManager.GetString("2cf55be2-b5d2-49c4-8532-e6a9713fc1d8", resourceCulture);
            }
        }
        
        internal static string _2d0488f3_3987_4c6b_9b32_7150acfd7159 {
            get {
                return ResourceManager.GetString("2d0488f3-3987-4c6b-9b32-7150acfd7159", resourceCulture);
            }
        }
        
        internal static string _2d090488_8587_486e_b6dc_7b1fad296fd7 {
            get {
                return ResourceManager.GetString("2d090488-8587-486e-b6dc-7b1fad296fd7", resourceCulture);
            }
        }
        
        internal static string _2d0ac605_cd55_4231_bf4d_3d165718421b {
            get {
                return ResourceManager.GetString("2d0ac605-cd55-4231-bf4d-3d165718421b", resourceCulture);
            }
        }
        
        internal static string _2d0b140b_3bbf_49f4_b6bc_90ba3e2323bd {
            get {
                return ResourceManager.GetString("2d0b140b-3bbf-49f4-b6bc-90ba3e2323bd", resourceCulture);
            }
        }
        
        internal static string _2d11927c_c4a8_4963_a0e7_6de11957a26d {
            get {
                return ResourceManager.GetString("2d11927c-c4a8-4963-a0e7-6de11957a26d", resourceCulture);
            }
        }
        
        internal static string _2d163bce_e57e_4ac3_b021_b0ae259f5b76 {
            get {
                return ResourceManager.GetString("2d163bce-e57e-4ac3-b021-b0ae259f5b76", resourceCulture);
            }
        }
        
        internal static string _2d1773cb_f10c_4faf_aa03_75e6ba23998b {
            get {
                return ResourceManager.GetString("2d1773cb-f10c-4faf-aa03-75e6ba23998b", resourceCulture);
            }
        }
        
        internal static string _2d213076_9cf8_406c_b33b_4400d62de1f0 {
            get {
                return ResourceManager.GetString("2d213076-9cf8-406c-b33b-4400d62de1f0", resourceCulture);
            }
        }
        
        internal static string _2d25c289_0663_43be_bb3b_f4dacf404738 {
            get {
                return ResourceManager.GetString("2d25c289-0663-43be-bb3b-f4dacf404738", resourceCulture);
            }
        }
        
        internal static string _2d265fb6_ecc8_49ad_95e3_00837aa51c61 {
            get {
                return ResourceManager.GetString("2d265fb6-ecc8-49ad-95e3-00837aa51c61", resourceCulture);
            }
        }
        
        internal static string _2d29565f_5a32_4865_a680_379c61544d38 {
            get {
                return ResourceManager.GetString("2d29565f-5a32-4865-a680-379c61544d38", resourceCulture);
            }
        }
        
        internal static string _2d347bea_a79b_4dcd_92c6_04bd9c16f309 {
            get {
                return ResourceManager.GetString("2d347bea-a79b-4dcd-92c6-04bd9c16f309", resourceCulture);
            }
        }
        
        internal static string _2d376fbc_339f_437c_b0c6_cc525d5fdd9f {
            get {
                return ResourceManager.GetString("2d376fbc-339f-437c-b0c6-cc525d5fdd9f", resourceCulture);
            }
        }
        
        internal static string _2d38d1d3_d310_4a5c_8148_7a7a20ea17b8 {
            get {
                return ResourceManager.GetString("2d38d1d3-d310-4a5c-8148-7a7a20ea17b8", resourceCulture);
            }
        }
        
        internal static string _2d418dbd_f253_4479_9c94_10c3df66bd88 {
            get {
                return ResourceManager.GetString("2d418dbd-f253-4479-9c94-10c3df66bd88", resourceCulture);
            }
        }
        
        internal static string _2d45aa4f_e330_4774_b27d_15ef5885b83f {
            get {
                return ResourceManager.GetString("2d45aa4f-e330-4774-b27d-15ef5885b83f", resourceCulture);
            }
        }
        
        internal static string _2d45e787_3460_4b35_87a1_3e97f45e2e8f {
            get {
                return ResourceManager.GetString("2d45e787-3460-4b35-87a1-3e97f45e2e8f", resourceCulture);
            }
        }
        
        internal static string _2d499501_56ba_4012_a5c1_7dda192fe15b {
            get {
                return ResourceManager.GetString("2d499501-56ba-4012-a5c1-7dda192fe15b", resourceCulture);
            }
        }
        
        internal static string _2d4df1b1_272d_4366_97dc_9ced69d14465 {
            get {
                return ResourceManager.GetString("2d4df1b1-272d-4366-97dc-9ced69d14465", resourceCulture);
            }
        }
        
        internal static string _2d5c0702_3b49_4fa2_8c5e_3f1b4e445b79 {
            get {
                return ResourceManager.GetString("2d5c0702-3b49-4fa2-8c5e-3f1b4e445b79", resourceCulture);
            }
        }
        
        internal static string _2d5cf090_9b2b_4b48_8618_4fc03f885b63 {
            get {
                return ResourceManager.GetString("2d5cf090-9b2b-4b48-8618-4fc03f885b63", resourceCulture);
            }
        }
        
        internal static string _2d5eebd7_9abe_4347_ae47_b0a7d9bef74c {
            get {
                return ResourceManager.GetString("2d5eebd7-9abe-4347-ae47-b0a7d9bef74c", resourceCulture);
            }
        }
        
        internal static string _2d669cd3_a4a9_4a41_91ea_2f69acc5a7ac {
            get {
                return ResourceManager.GetString("2d669cd3-a4a9-4a41-91ea-2f69acc5a7ac", resourceCulture);
            }
        }
        
        internal static string _2d6a177f_cd7e_4bb6_986f_a7b07d83ccfe {
            get {
                return ResourceManager.GetString("2d6a177f-cd7e-4bb6-986f-a7b07d83ccfe", resourceCulture);
            }
        }
        
        internal static string _2d7991d9_5d8d_4e04_b2a5_29785e05d38e {
            get {
                return ResourceManager.GetString("2d7991d9-5d8d-4e04-b2a5-29785e05d38e", resourceCulture);
            }
        }
        
        internal static string _2d7a6b63_dc5e_44b0_af16_ef3488f3f9fb {
            get {
                return ResourceManager.GetString("2d7a6b63-dc5e-44b0-af16-ef3488f3f9fb", resourceCulture);
            }
        }
        
        internal static string _2d83c86f_f538_439c_8b66_a827f4731ffa {
            get {
                return ResourceManager.GetString("2d83c86f-f538-439c-8b66-a827f4731ffa", resourceCulture);
            }
        }
        
        internal static string _2d89509d_069c_42a5_a44f_87c02fdf2f23 {
            get {
                return ResourceManager.GetString("2d89509d-069c-42a5-a44f-87c02fdf2f23", resourceCulture);
            }
        }
        
        internal static string _2da6f7b0_a802_4624_abf8_b8b6de4bc0c0 {
            get {
                return ResourceManager.GetString("2da6f7b0-a802-4624-abf8-b8b6de4bc0c0", resourceCulture);
            }
        }
        
        internal static string _2da8b2a6_fffc_4398_891d_484fcedf9a92 {
            get {
                return ResourceManager.GetString("2da8b2a6-fffc-4398-891d-484fcedf9a92", resourceCulture);
            }
        }
        
        internal static string _2db3bdd2_47f3_453f_a108_a7f571cdf660 {
            get {
                return ResourceManager.GetString("2db3bdd2-47f3-453f-a108-a7f571cdf660", resourceCulture);
            }
        }
        
        internal static string _2db3c4dd_2ef9_4237_bc77_61b290751682 {
            get {
                return ResourceManager.GetString("2db3c4dd-2ef9-4237-bc77-61b290751682", resourceCulture);
            }
        }
        
        internal static string _2db50fd5_5474_48d9_94c2_551af2a09890 {
            get {
                return ResourceManager.GetString("2db50fd5-5474-48d9-94c2-551af2a09890", resourceCulture);
            }
        }
        
        internal static string _2db51586_6672_4618_8d6e_01b5dcd5a527 {
            get {
                return ResourceManager.GetString("2db51586-6672-4618-8d6e-01b5dcd5a527", resourceCulture);
            }
        }
        
        internal static string _2db59738_9e8e_4db8_8752_ecdd466a338b {
            get {
                return ResourceManager.GetString("2db59738-9e8e-4db8-8752-ecdd466a338b", resourceCulture);
            }
        }
        
        internal static string _2dbc7c8c_df7e_4608_bafd_5eecfc7a62d4 {
            get {
                return ResourceManager.GetString("2dbc7c8c-df7e-4608-bafd-5eecfc7a62d4", resourceCulture);
            }
        }
        
        internal static string _2dc0b916_2ae1_4a76_bd49_9ba812641b80 {
            get {
                return ResourceManager.GetString("2dc0b916-2ae1-4a76-bd49-9ba812641b80", resourceCulture);
            }
        }
        
        internal static string _2dc87d17_3bb6_487d_97c5_80c4323b46f7 {
            get {
                return ResourceManager.GetString("2dc87d17-3bb6-487d-97c5-80c4323b46f7", resourceCulture);
            }
        }
        
        internal static string _2dca2b7e_641a_4ad5_b432_eb07d0e234a7 {
            get {
                return ResourceManager.GetString("2dca2b7e-641a-4ad5-b432-eb07d0e234a7", resourceCulture);
            }
        }
        
        internal static string _2dd5eba1_e4ce_4fc0_ba4d_77d03a7cc554 {
            get {
                return ResourceManager.GetString("2dd5eba1-e4ce-4fc0-ba4d-77d03a7cc554", resourceCulture);
            }
        }
        
        internal static string _2dd758ad_be2c_4b18_9b7d_1c2d657e6b1f {
            get {
                return ResourceManager.GetString("2dd758ad-be2c-4b18-9b7d-1c2d657e6b1f", resourceCulture);
            }
        }
        
        internal static string _2dd94a83_48c7_40ca_8556_b057a1a29fc6 {
            get {
                return ResourceManager.GetString("2dd94a83-48c7-40ca-8556-b057a1a29fc6", resourceCulture);
            }
        }
        
        internal static string _2ddd06b7_1e9f_4746_a4d6_a66d3aa692f5 {
            get {
                return ResourceManager.GetString("2ddd06b7-1e9f-4746-a4d6-a66d3aa692f5", resourceCulture);
            }
        }
        
        internal static string _2de4c044_c675_45c5_ae2e_69f65043bdf9 {
            get {
                return ResourceManager.GetString("2de4c044-c675-45c5-ae2e-69f65043bdf9", resourceCulture);
            }
        }
        
        internal static string _2de507eb_081b_428b_8721_a05bf7563a9f {
            get {
                return ResourceManager.GetString("2de507eb-081b-428b-8721-a05bf7563a9f", resourceCulture);
            }
        }
        
        internal static string _2dfafd1d_68e5_46be_b790_037c9ac92882 {
            get {
                return ResourceManager.GetString("2dfafd1d-68e5-46be-b790-037c9ac92882", resourceCulture);
            }
        }
        
        internal static string _2dfb4189_d2ed_4bd0_8983_f42e3d17220d {
            get {
                return ResourceManager.GetString("2dfb4189-d2ed-4bd0-8983-f42e3d17220d", resourceCulture);
            }
        }
        
        internal static string _2e0291c9_f505_4df5_8c17_d153ace8b461 {
            get {
                return ResourceManager.GetString("2e0291c9-f505-4df5-8c17-d153ace8b461", resourceCulture);
            }
        }
        
        internal static string _2e02bb59_7870_4744_a5d6_66a734e0d531 {
            get {
                return ResourceManager.GetString("2e02bb59-7870-4744-a5d6-66a734e0d531", resourceCulture);
            }
        }
        
        internal static string _2e0dcbb3_879a_4b9a_a8db_8079998e0122 {
            get {
                return ResourceManager.GetString("2e0dcbb3-879a-4b9a-a8db-8079998e0122", resourceCulture);
            }
        }
        
        internal static string _2e145361_8aa1_491f_8668_d30fab4aad8a {
            get {
                return ResourceManager.GetString("2e145361-8aa1-491f-8668-d30fab4aad8a", resourceCulture);
            }
        }
        
        internal static string _2e16478d_d856_4fb2_88d1_5f2d0b6613fb {
            get {
                return ResourceManager.GetString("2e16478d-d856-4fb2-88d1-5f2d0b6613fb", resourceCulture);
            }
        }
        
        internal static string _2e2847d8_66f3_4635_85a2_bbfbaec03d7c {
            get {
                return ResourceManager.GetString("2e2847d8-66f3-4635-85a2-bbfbaec03d7c", resourceCulture);
            }
        }
        
        internal static string _2e28ef8d_ae0f_419b_92b3_7740b5be0670 {
            get {
                return ResourceManager.GetString("2e28ef8d-ae0f-419b-92b3-7740b5be0670", resourceCulture);
            }
        }
        
        internal static string _2e291b72_d940_437a_b564_374ec994ab66 {
            get {
                return ResourceManager.GetString("2e291b72-d940-437a-b564-374ec994ab66", resourceCulture);
            }
        }
        
        internal static string _2e35ad24_ceef_472f_85f5_6479a17ae8b6 {
            get {
                return ResourceManager.GetString("2e35ad24-ceef-472f-85f5-6479a17ae8b6", resourceCulture);
            }
        }
        
        internal static string _2e361b8b_f412_41c7_b814_5198883f59a4 {
            get {
                return ResourceManager.GetString("2e361b8b-f412-41c7-b814-5198883f59a4", resourceCulture);
            }
        }
        
        internal static string _2e3be8cf_ac9d_40e8_a735_a4a96314a467 {
            get {
                return ResourceManager.GetString("2e3be8cf-ac9d-40e8-a735-a4a96314a467", resourceCulture);
            }
        }
        
        internal static string _2e3d819b_1684_493b_882a_2db1ba96cdf3 {
            get {
                return ResourceManager.GetString("2e3d819b-1684-493b-882a-2db1ba96cdf3", resourceCulture);
            }
        }
        
        internal static string _2e462a2d_487e_47a9_831c_2312f63fad13 {
            get {
                return ResourceManager.GetString("2e462a2d-487e-47a9-831c-2312f63fad13", resourceCulture);
            }
        }
        
        internal static string _2e4657ca_aabb_4eaf_b1bc_869916f4ea1a {
            get {
                return ResourceManager.GetString("2e4657ca-aabb-4eaf-b1bc-869916f4ea1a", resourceCulture);
            }
        }
        
        internal static string _2e4e1802_7dc5_4b78_b915_91aa5ce72aba {
            get {
                return ResourceManager.GetString("2e4e1802-7dc5-4b78-b915-91aa5ce72aba", resourceCulture);
            }
        }
        
        internal static string _2e552ffb_ba1d_4808_80c9_646f076e912e {
            get {
                return ResourceManager.GetString("2e552ffb-ba1d-4808-80c9-646f076e912e", resourceCulture);
            }
        }
        
        internal static string _2e566fdf_ffd6_4b6b_ad35_ce4ca03b60d4 {
            get {
                return ResourceManager.GetString("2e566fdf-ffd6-4b6b-ad35-ce4ca03b60d4", resourceCulture);
            }
        }
        
        internal static string _2e5b330c_f959_4cff_9eff_f8864d748c51 {
            get {
                return ResourceManager.GetString("2e5b330c-f959-4cff-9eff-f8864d748c51", resourceCulture);
            }
        }
        
        internal static string _2e606858_ad15_4759_b7fd_3b0b8abd6da9 {
            get {
                return ResourceManager.GetString("2e606858-ad15-4759-b7fd-3b0b8abd6da9", resourceCulture);
            }
        }
        
        internal static string _2e7a2566_3f89_4124_bff8_8acfeb650623 {
            get {
                return ResourceManager.GetString("2e7a2566-3f89-4124-bff8-8acfeb650623", resourceCulture);
            }
        }
        
        internal static string _2e7cd4ad_b41d_4435_96b9_eede27b215a9 {
            get {
                return ResourceManager.GetString("2e7cd4ad-b41d-4435-96b9-eede27b215a9", resourceCulture);
            }
        }
        
        internal static string _2e8f3229_f9d7_4eef_ba2d_9e4d93df08fa {
            get {
                return ResourceManager.GetString("2e8f3229-f9d7-4eef-ba2d-9e4d93df08fa", resourceCulture);
            }
        }
        
        internal static string _2e8f83fc_c0ab_4ab9_84b6_837ef0f049fc {
            get {
                return ResourceManager.GetString("2e8f83fc-c0ab-4ab9-84b6-837ef0f049fc", resourceCulture);
            }
        }
        
        internal static string _2e903dca_dfdf_4482_a190_d40538108a28 {
            get {
                return ResourceManager.GetString("2e903dca-dfdf-4482-a190-d40538108a28", resourceCulture);
            }
        }
        
        internal static string _2e971763_5db4_465e_a792_3a4100f0f084 {
            get {
                return ResourceManager.GetString("2e971763-5db4-465e-a792-3a4100f0f084", resourceCulture);
            }
        }
        
        internal static string _2e97d1e3_7948_46de_80e8_bc6edabe26df {
            get {
                return ResourceManager.GetString("2e97d1e3-7948-46de-80e8-bc6edabe26df", resourceCulture);
            }
        }
        
        internal static string _2e9dc0ed_7528_4e22_ad8a_ab5c012fd914 {
            get {
                return ResourceManager.GetString("2e9dc0ed-7528-4e22-ad8a-ab5c012fd914", resourceCulture);
            }
        }
        
        internal static string _2eb91ca9_705b_4d9f_9fd7_b6ec9d623a21 {
            get {
                return ResourceManager.GetString("2eb91ca9-705b-4d9f-9fd7-b6ec9d623a21", resourceCulture);
            }
        }
        
        internal static string _2eb9f904_be3f_404a_a826_af07341536d3 {
            get {
                return ResourceManager.GetString("2eb9f904-be3f-404a-a826-af07341536d3", resourceCulture);
            }
        }
    }
}
