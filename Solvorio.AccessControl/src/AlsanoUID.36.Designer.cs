namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _8dc5f8af_e2e9_491a_985e_5ad4ca286df6 {
            get {
                return ResourceManager.GetString("8dc5f8af-e2e9-491a-985e-5ad4ca286df6", resourceCulture);
            }
        }
        
        internal static string _8dcc2d52_e3f7_4de2_a0e0_818cfee23093 {
            get {
                return ResourceManager.GetString("8dcc2d52-e3f7-4de2-a0e0-818cfee23093", resourceCulture);
            }
        }
        
        internal static string _8dd686b0_ea12_41ec_b8e7_e4dd93ddfb4a {
            get {
                return ResourceManager.GetString("8dd686b0-ea12-41ec-b8e7-e4dd93ddfb4a", resourceCulture);
            }
        }
        
        internal static string _8ddf288a_a3c2_4a8e_8319_171213935216 {
            get {
                return ResourceManager.GetString("8ddf288a-a3c2-4a8e-8319-171213935216", resourceCulture);
            }
        }
        
        internal static string _8de51ba8_e3a5_4443_b496_22e4512c53bf {
            get {
                return ResourceManager.GetString("8de51ba8-e3a5-4443-b496-22e4512c53bf", resourceCulture);
            }
        }
        
        internal static string _8ded39e0_616e_471e_8174_a7522c2018ac {
            get {
                return ResourceManager.GetString("8ded39e0-616e-471e-8174-a7522c2018ac", resourceCulture);
            }
        }
        
        internal static string _8df211d0_1c2e_4cf6_aceb_38f2c8fac64b {
            get {
                return ResourceManager.GetString("8df211d0-1c2e-4cf6-aceb-38f2c8fac64b", resourceCulture);
            }
        }
        
        internal static string _8df38ac8_69f1_44bd_ba54_def2dc183915 {
            get {
                return ResourceManager.GetString("8df38ac8-69f1-44bd-ba54-def2dc183915", resourceCulture);
            }
        }
        
        internal static string _8df7f4ca_0c4a_43f6_ba35_8832be5b87c1 {
            get {
                return ResourceManager.GetString("8df7f4ca-0c4a-43f6-ba35-8832be5b87c1", resourceCulture);
            }
        }
        
        internal static string _8e1e3e32_20c8_419d_af4d_493bc9781509 {
            get {
                return ResourceManager.GetString("8e1e3e32-20c8-419d-af4d-493bc9781509", resourceCulture);
            }
        }
        
        internal static string _8e1e8c48_00f6_49c8_ab9a_5aa3b6c6a358 {
            get {
                return ResourceManager.GetString("8e1e8c48-00f6-49c8-ab9a-5aa3b6c6a358", resourceCulture);
            }
        }
        
        internal static string _8e311726_5301_4716_b3f2_273cd2a14bfb {
            get {
                return ResourceManager.GetString("8e311726-5301-4716-b3f2-273cd2a14bfb", resourceCulture);
            }
        }
        
        internal static string _8e35c172_6d51_4398_bd91_cfca7618d0d9 {
            get {
                return ResourceManager.GetString("8e35c172-6d51-4398-bd91-cfca7618d0d9", resourceCulture);
            }
        }
        
        internal static string _8e39cd32_5e63_4d54_b4a6_59ec759476bf {
            get {
                return ResourceManager.GetString("8e39cd32-5e63-4d54-b4a6-59ec759476bf", resourceCulture);
            }
        }
        
        internal static string _8e5ad6b3_088d_4df4_b32d_0e1b8a74165e {
            get {
                return ResourceManager.GetString("8e5ad6b3-088d-4df4-b32d-0e1b8a74165e", resourceCulture);
            }
        }
        
        internal static string _8e5bae6b_d2cd_4ffb_aeed_2fe8d25afad7 {
            get {
                return ResourceManager.GetString("8e5bae6b-d2cd-4ffb-aeed-2fe8d25afad7", resourceCulture);
            }
        }
        
        internal static string _8e674dc8_969a_40a1_a68e_03dc76c11187 {
            get {
                return ResourceManager.GetString("8e674dc8-969a-40a1-a68e-03dc76c11187", resourceCulture);
            }
        }
        
        internal static string _8e6a68fe_e397_4584_93d9_c097c429c217 {
            get {
                return ResourceManager.GetString("8e6a68fe-e397-4584-93d9-c097c429c217", resourceCulture);
            }
        }
        
        internal static string _8e6b5ff0_0bf4_4692_8896_11955efe2ebd {
            get {
                return ResourceManager.GetString("8e6b5ff0-0bf4-4692-8896-11955efe2ebd", resourceCulture);
            }
        }
        
        internal static string _8e6c57d6_36a5_4e3e_868a_ca8f49b4a39f {
            get {
                return ResourceManager.GetString("8e6c57d6-36a5-4e3e-868a-ca8f49b4a39f", resourceCulture);
            }
        }
        
        internal static string _8e716586_5e48_4c70_8bb6_53ff1e12cb1f {
            get {
                return ResourceManager.GetString("8e716586-5e48-4c70-8bb6-53ff1e12cb1f", resourceCulture);
            }
        }
        
        internal static string _8e741c8d_07fd_49ba_92ab_1ecb41984916 {
            get {
                return ResourceManager.GetString("8e741c8d-07fd-49ba-92ab-1ecb41984916", resourceCulture);
            }
        }
        
        internal static string _8e75bdb0_8b06_4dc8_9fa3_ccb7f7f0e0e5 {
            get {
                return ResourceManager.GetString("8e75bdb0-8b06-4dc8-9fa3-ccb7f7f0e0e5", resourceCulture);
            }
        }
        
        internal static string _8e78b4c8_0dc6_4bbe_a445_79b0dbf15e1e {
            get {
                return ResourceManager.GetString("8e78b4c8-0dc6-4bbe-a445-79b0dbf15e1e", resourceCulture);
            }
        }
        
        internal static string _8e84905d_c569_4716_a295_a3d41a25683d {
            get {
                return ResourceManager.GetString("8e84905d-c569-4716-a295-a3d41a25683d", resourceCulture);
            }
        }
        
        internal static string _8e8d9f73_72d5_4841_8352_eb40cb30c5c1 {
            get {
                return ResourceManager.GetString("8e8d9f73-72d5-4841-8352-eb40cb30c5c1", resourceCulture);
            }
        }
        
        internal static string _8e8dbd76_2c07_410a_b5ef_28b9cfce7c11 {
            get {
                return ResourceManager.GetString("8e8dbd76-2c07-410a-b5ef-28b9cfce7c11", resourceCulture);
            }
        }
        
        internal static string _8e8e4c83_9d59_4b95_9c26_c41fa3bb2c34 {
            get {
                return ResourceManager.GetString("8e8e4c83-9d59-4b95-9c26-c41fa3bb2c34", resourceCulture);
            }
        }
        
        internal static string _8e9e6a8e_8a02_4265_bd82_6c178a375659 {
            get {
                return ResourceManager.GetString("8e9e6a8e-8a02-4265-bd82-6c178a375659", resourceCulture);
            }
        }
        
        internal static string _8ea29327_8f99_4de1_a693_832c8f42297f {
            get {
                return ResourceManager.GetString("8ea29327-8f99-4de1-a693-832c8f42297f", resourceCulture);
            }
        }
        
        internal static string _8ea88a06_caed_4cc8_a086_db8edbb468b1 {
            get {
                return ResourceManager.GetString("8ea88a06-caed-4cc8-a086-db8edbb468b1", resourceCulture);
            }
        }
        
        internal static string _8eb6e232_f58f_48ca_9da3_a649034c301e {
            get {
                return ResourceManager.GetString("8eb6e232-f58f-48ca-9da3-a649034c301e", resourceCulture);
            }
        }
        
        internal static string _8ebb580d_c34d_4efb_b3b2_1f786de8551b {
            get {
                return ResourceManager.GetString("8ebb580d-c34d-4efb-b3b2-1f786de8551b", resourceCulture);
            }
        }
        
        internal static string _8ebecf16_a01d_4903_9d4e_ed3a6603fc61 {
            get {
                return ResourceManager.GetString("8ebecf16-a01d-4903-9d4e-ed3a6603fc61", resourceCulture);
            }
        }
        
        internal static string _8ec3cd67_f1ab_4f32_adcd_bcea1c17b971 {
            get {
                return ResourceManager.GetString("8ec3cd67-f1ab-4f32-adcd-bcea1c17b971", resourceCulture);
            }
        }
        
        internal static string _8ecab66e_dd1d_4f49_a4a1_986666d60c74 {
            get {
                return ResourceManager.GetString("8ecab66e-dd1d-4f49-a4a1-986666d60c74", resourceCulture);
            }
        }
        
        internal static string _8eceb35d_1af5_4515_bd76_7fe5b6f9df6a {
            get {
                return ResourceManager.GetString("8eceb35d-1af5-4515-bd76-7fe5b6f9df6a", resourceCulture);
            }
        }
        
        internal static string _8ed932a6_cf15_46b7_812d_5b0c4e9499c9 {
            get {
                return ResourceManager.GetString("8ed932a6-cf15-46b7-812d-5b0c4e9499c9", resourceCulture);
            }
        }
        
        internal static string _8ee9bb74_b2d7_44b2_9991_11011c8e75eb {
            get {
                return ResourceManager.GetString("8ee9bb74-b2d7-44b2-9991-11011c8e75eb", resourceCulture);
            }
        }
        
        internal static string _8eeb9b50_9879_4ba5_835c_28122a4d300e {
            get {
                return ResourceManager.GetString("8eeb9b50-9879-4ba5-835c-28122a4d300e", resourceCulture);
            }
        }
        
        internal static string _8ef0d071_82f0_46b8_a83e_3a02bc78f7f4 {
            get {
                return ResourceManager.GetString("8ef0d071-82f0-46b8-a83e-3a02bc78f7f4", resourceCulture);
            }
        }
        
        internal static string _8ef5f6b6_eeee_4c0e_9525_30fe1507976f {
            get {
                return ResourceManager.GetString("8ef5f6b6-eeee-4c0e-9525-30fe1507976f", resourceCulture);
            }
        }
        
        internal static string _8ef6915a_4d09_4df4_addc_dad7c361d7a6 {
            get {
                return ResourceManager.GetString("8ef6915a-4d09-4df4-addc-dad7c361d7a6", resourceCulture);
            }
        }
        
        internal static string _8ef8f0fd_31a2_4594_b47d_cfecd2de8dd0 {
            get {
                return ResourceManager.GetString("8ef8f0fd-31a2-4594-b47d-cfecd2de8dd0", resourceCulture);
            }
        }
        
        internal static string _8ef98a9c_2aee_4efd_b55d_2ade0eb3a6d1 {
            get {
                return ResourceManager.GetString("8ef98a9c-2aee-4efd-b55d-2ade0eb3a6d1", resourceCulture);
            }
        }
        
        internal static string _8efb54a6_04ae_4e1b_8a87_ecf068359d09 {
            get {
                return ResourceManager.GetString("8efb54a6-04ae-4e1b-8a87-ecf068359d09", resourceCulture);
            }
        }
        
        internal static string _8efe0658_29e7_46f9_9765_71ccda611296 {
            get {
                return ResourceManager.GetString("8efe0658-29e7-46f9-9765-71ccda611296", resourceCulture);
            }
        }
        
        internal static string _8efe8f3b_0084_4124_bd36_ebff323a22c9 {
            get {
                return ResourceManager.GetString("8efe8f3b-0084-4124-bd36-ebff323a22c9", resourceCulture);
            }
        }
        
        internal static string _8f0567a0_10d3_497c_9ec8_b805bbeb00a7 {
            get {
                return ResourceManager.GetString("8f0567a0-10d3-497c-9ec8-b805bbeb00a7", resourceCulture);
            }
        }
        
        internal static string _8f0f5637_cf17_49f6_b3b0_d87cac9310e8 {
            get {
                return ResourceManager.GetString("8f0f5637-cf17-49f6-b3b0-d87cac9310e8", resourceCulture);
            }
        }
        
        internal static string _8f1280ce_09ab_4e4b_8f05_9151e577b454 {
            get {
                return ResourceManager.GetString("8f1280ce-09ab-4e4b-8f05-9151e577b454", resourceCulture);
            }
        }
        
        internal static string _8f1759ec_15ad_4c19_a9eb_f37dacc1a3bd {
            get {
                return ResourceManager.GetString("8f1759ec-15ad-4c19-a9eb-f37dacc1a3bd", resourceCulture);
            }
        }
        
        internal static string _8f18a8d9_5b6a_44a6_b13c_75077ea37a3a {
            get {
                return ResourceManager.GetString("8f18a8d9-5b6a-44a6-b13c-75077ea37a3a", resourceCulture);
            }
        }
        
        internal static string _8f1ea4f2_4f26_40dc_a495_ffb46453cbeb {
            get {
                return ResourceManager.GetString("8f1ea4f2-4f26-40dc-a495-ffb46453cbeb", resourceCulture);
            }
        }
        
        internal static string _8f25e89f_5ca3_4b11_8df3_3f3697316ce1 {
            get {
                return ResourceManager.GetString("8f25e89f-5ca3-4b11-8df3-3f3697316ce1", resourceCulture);
            }
        }
        
        internal static string _8f2ba7b7_4f20_4664_8153_af16a557003d {
            get {
                return ResourceManager.GetString("8f2ba7b7-4f20-4664-8153-af16a557003d", resourceCulture);
            }
        }
        
        internal static string _8f300ef0_eb9b_4245_8b51_81661b096f2a {
            get {
                return ResourceManager.GetString("8f300ef0-eb9b-4245-8b51-81661b096f2a", resourceCulture);
            }
        }
        
        internal static string _8f3c0d4c_5835_45cb_a28e_d765047e8f8e {
            get {
                return ResourceManager.GetString("8f3c0d4c-5835-45cb-a28e-d765047e8f8e", resourceCulture);
            }
        }
        
        internal static string _8f3f631d_4e21_4dde_a683_10b3130ae2ac {
            get {
                return ResourceManager.GetString("8f3f631d-4e21-4dde-a683-10b3130ae2ac", resourceCulture);
            }
        }
        
        internal static string _8f41edcb_1c07_4ec8_b6ff_69b90f150a9b {
            get {
                return ResourceManager.GetString("8f41edcb-1c07-4ec8-b6ff-69b90f150a9b", resourceCulture);
            }
        }
        
        internal static string _8f4390f4_5262_4e38_9c2b_875f18c764e8 {
            get {
                return ResourceManager.GetString("8f4390f4-5262-4e38-9c2b-875f18c764e8", resourceCulture);
            }
        }
        
        internal static string _8f4f0973_7954_4dbe_9443_a4014d2ec81b {
            get {
                return ResourceManager.GetString("8f4f0973-7954-4dbe-9443-a4014d2ec81b", resourceCulture);
            }
        }
        
        internal static string _8f5563d8_9f4a_40bd_ae28_d5be12349826 {
            get {
                return ResourceManager.GetString("8f5563d8-9f4a-40bd-ae28-d5be12349826", resourceCulture);
            }
        }
        
        internal static string _8f5f0835_33b5_42b2_a79f_691d4cc394f4 {
            get {
                return ResourceManager.GetString("8f5f0835-33b5-42b2-a79f-691d4cc394f4", resourceCulture);
            }
        }
        
        internal static string _8f6f2810_7c0b_467c_93ba_535f43899e34 {
            get {
                return ResourceManager.GetString("8f6f2810-7c0b-467c-93ba-535f43899e34", resourceCulture);
            }
        }
        
        internal static string _8f73e3db_e331_426b_90b6_08c06d52243b {
            get {
                return ResourceManager.GetString("8f73e3db-e331-426b-90b6-08c06d52243b", resourceCulture);
            }
        }
        
        internal static string _8f752404_b64f_43b9_8ffa_680803de4543 {
            get {
                return ResourceManager.GetString("8f752404-b64f-43b9-8ffa-680803de4543", resourceCulture);
            }
        }
        
        internal static string _8f8d643d_926a_4e83_9359_813298ed0a67 {
            get {
                return ResourceManager.GetString("8f8d643d-926a-4e83-9359-813298ed0a67", resourceCulture);
            }
        }
        
        internal static string _8f9177ac_a31a_41e2_ae83_ca8258c8a03c {
            get {
                return ResourceManager.GetString("8f9177ac-a31a-41e2-ae83-ca8258c8a03c", resourceCulture);
            }
        }
        
        internal static string _8f9e0715_e644_47b9_86ec_0098d60a8f82 {
            get {
                return ResourceManager.GetString("8f9e0715-e644-47b9-86ec-0098d60a8f82", resourceCulture);
            }
        }
        
        internal static string _8f9e8bc4_2146_481b_9a93_5dbb77dfbbd6 {
            get {
                return ResourceManager.GetString("8f9e8bc4-2146-481b-9a93-5dbb77dfbbd6", resourceCulture);
            }
        }
        
        internal static string _8f9f70e9_14e6_4654_bea4_df36901c0458 {
            get {
                return ResourceManager.GetString("8f9f70e9-14e6-4654-bea4-df36901c0458", resourceCulture);
            }
        }
        
        internal static string _8fa2312f_a91c_4c58_bd8d_146cd855caf6 {
            get {
                return ResourceManager.GetString("8fa2312f-a91c-4c58-bd8d-146cd855caf6", resourceCulture);
            }
        }
        
        internal static string _8fa5f3c8_d1e5_492b_8eda_492829765ae8 {
            get {
                return ResourceManager.GetString("8fa5f3c8-d1e5-492b-8eda-492829765ae8", resourceCulture);
            }
        }
        
        internal static string _8fa999a9_1d1f_43d5_a845_f275bb7fba47 {
            get {
                return ResourceManager.GetString("8fa999a9-1d1f-43d5-a845-f275bb7fba47", resourceCulture);
            }
        }
        
        internal static string _8fb112fd_b965_4f25_afa8_c13a280b01b9 {
            get {
                return ResourceManager.GetString("8fb112fd-b965-4f25-afa8-c13a280b01b9", resourceCulture);
            }
        }
        
        internal static string _8fb93696_c660_45e9_8a64_8b4497a9a29f {
            get {
                return ResourceManager.GetString("8fb93696-c660-45e9-8a64-8b4497a9a29f", resourceCulture);
            }
        }
        
        internal static string _8fcf1ba8_f73c_4772_abd5_ebd44896ccd0 {
            get {
                return ResourceManager.GetString("8fcf1ba8-f73c-4772-abd5-ebd44896ccd0", resourceCulture);
            }
        }
        
        internal static string _8fd0012e_bd84_47af_8c57_502ee3ed4390 {
            get {
                return ResourceManager.GetString("8fd0012e-bd84-47af-8c57-502ee3ed4390", resourceCulture);
            }
        }
        
        internal static string _8fd27187_32fb_4b1b_b9fb_3d80f940183b {
            get {
                return ResourceManager.GetString("8fd27187-32fb-4b1b-b9fb-3d80f940183b", resourceCulture);
            }
        }
        
        internal static string _8fe520b4_eed8_40a2_9f16_e8b7df83f29e {
            get {
                return ResourceManager.GetString("8fe520b4-eed8-40a2-9f16-e8b7df83f29e", resourceCulture);
            }
        }
        
        internal static string _8fe6b051_a2ad_4afb_b172_05f87dcddc85 {
            get {
                return ResourceManager.GetString("8fe6b051-a2ad-4afb-b172-05f87dcddc85", resourceCulture);
            }
        }
        
        internal static string _8fe754df_d0ab_4598_af82_120230a53d62 {
            get {
                return ResourceManager.GetString("8fe754df-d0ab-4598-af82-120230a53d62", resourceCulture);
            }
        }
        
        internal static string _8ffd7667_de31_463e_a4cb_8d61c7210b36 {
            get {
                return ResourceManager.GetString("8ffd7667-de31-463e-a4cb-8d61c7210b36", resourceCulture);
            }
        }
        
        internal static string _8fff8e34_fa54_4125_b0e7_73ca1d8e4d08 {
            get {
                return ResourceManager.GetString("8fff8e34-fa54-4125-b0e7-73ca1d8e4d08", resourceCulture);
            }
        }
        
        internal static string _9002415d_0a3a_4e8d_91c6_0c04dcdfaf54 {
            get {
                return ResourceManager.GetString("9002415d-0a3a-4e8d-91c6-0c04dcdfaf54", resourceCulture);
            }
        }
        
        internal static string _9015af25_2794_4079_8ebd_adf490ab85a8 {
            get {
                return ResourceManager.GetString("9015af25-2794-4079-8ebd-adf490ab85a8", resourceCulture);
            }
        }
        
        internal static string _90179993_3904_4833_85c4_898c7f0c7d7f {
            get {
                return ResourceManager.GetString("90179993-3904-4833-85c4-898c7f0c7d7f", resourceCulture);
            }
        }
        
        internal static string _901a7bd4_659c_45b5_b3a1_47faa3b48263 {
            get {
                return ResourceManager.GetString("901a7bd4-659c-45b5-b3a1-47faa3b48263", resourceCulture);
            }
        }
        
        internal static string _902260d8_5318_4fbd_b7b9_f85287e32cc3 {
            get {
                return ResourceManager.GetString("902260d8-5318-4fbd-b7b9-f85287e32cc3", resourceCulture);
            }
        }
        
        internal static string _902432e3_4359_48b6_8bd5_ac6772c5ac40 {
            get {
                return ResourceManager.GetString("902432e3-4359-48b6-8bd5-ac6772c5ac40", resourceCulture);
            }
        }
        
        internal static string _90247cb5_aed1_4048_80cf_2a86f551145b {
            get {
                return ResourceManager.GetString("90247cb5-aed1-4048-80cf-2a86f551145b", resourceCulture);
            }
        }
        
        internal static string _9029beea_0250_45a9_98e7_de24044be800 {
            get {
                return ResourceManager.GetString("9029beea-0250-45a9-98e7-de24044be800", resourceCulture);
            }
        }
        
        internal static string _902f10a1_dd62_4833_8927_997c9f3091d6 {
            get {
                return ResourceManager.GetString("902f10a1-dd62-4833-8927-997c9f3091d6", resourceCulture);
            }
        }
        
        internal static string _9030ab45_b883_45cd_af7f_7ff016a8b454 {
            get {
                return ResourceManager.GetString("9030ab45-b883-45cd-af7f-7ff016a8b454", resourceCulture);
            }
        }
        
        internal static string _9036f789_f456_4e3c_ac60_0b5a6b9b54a5 {
            get {
                return ResourceManager.GetString("9036f789-f456-4e3c-ac60-0b5a6b9b54a5", resourceCulture);
            }
        }
        
        internal static string _9038dbe7_8702_4492_b7c3_f652ce9d10cf {
            get {
                return ResourceManager.GetString("9038dbe7-8702-4492-b7c3-f652ce9d10cf", resourceCulture);
            }
        }
        
        internal static string _903c3f4f_89ac_4790_8389_58be4d18e982 {
            get {
                return ResourceManager.GetString("903c3f4f-89ac-4790-8389-58be4d18e982", resourceCulture);
            }
        }
        
        internal static string _903d30dd_8567_426b_ac75_e28c4606a04b {
            get {
                return ResourceManager.GetString("903d30dd-8567-426b-ac75-e28c4606a04b", resourceCulture);
            }
        }
        
        internal static string _903e97b9_a001_4ec2_a113_180eace3e583 {
            get {
                return ResourceManager.GetString("903e97b9-a001-4ec2-a113-180eace3e583", resourceCulture);
            }
        }
        
        internal static string _903eb400_14a0_4519_9f03_c33087964638 {
            get {
                return ResourceManager.GetString("903eb400-14a0-4519-9f03-c33087964638", resourceCulture);
            }
        }
        
        internal static string _90416f70_1baa_46f0_98b6_20a1683ffba5 {
            get {
                return ResourceManager.GetString("90416f70-1baa-46f0-98b6-20a1683ffba5", resourceCulture);
            }
        }
        
        internal static string _904961b0_b4a7_4d68_b1cb_8be5d58f6e25 {
            get {
                return ResourceManager.GetString("904961b0-b4a7-4d68-b1cb-8be5d58f6e25", resourceCulture);
            }
        }
        
        internal static string _904a4c51_1593_446a_b5a0_e421979c7abc {
            get {
                return ResourceManager.GetString("904a4c51-1593-446a-b5a0-e421979c7abc", resourceCulture);
            }
        }
        
        internal static string _904db47b_b352_47f9_b56e_b6c4f3b3ea3c {
            get {
                return ResourceManager.GetString("904db47b-b352-47f9-b56e-b6c4f3b3ea3c", resourceCulture);
            }
        }
        
        internal static string _905088ca_0c8c_4d39_a5b0_2fb338f2731a {
            get {
                return ResourceManager.GetString("905088ca-0c8c-4d39-a5b0-2fb338f2731a", resourceCulture);
            }
        }
        
        internal static string _905e9df0_230a_47e7_b36b_d0d5785cfe0b {
            get {
                return ResourceManager.GetString("905e9df0-230a-47e7-b36b-d0d5785cfe0b", resourceCulture);
            }
        }
        
        internal static string _9062a5e8_e1cd_4d75_9891_7f164d241776 {
            get {
                return ResourceManager.GetString("9062a5e8-e1cd-4d75-9891-7f164d241776", resourceCulture);
            }
        }
        
        internal static string _90672a46_ffbb_4d74_9fef_d605533fc1ac {
            get {
                return ResourceManager.GetString("90672a46-ffbb-4d74-9fef-d605533fc1ac", resourceCulture);
            }
        }
        
        internal static string _907784b5_4001_4e15_90b6_48d64562a29a {
            get {
                return ResourceManager.GetString("907784b5-4001-4e15-90b6-48d64562a29a", resourceCulture);
            }
        }
        
        internal static string _90795c82_df14_4f7b_88dd_51a3760d5052 {
            get {
                return ResourceManager.GetString("90795c82-df14-4f7b-88dd-51a3760d5052", resourceCulture);
            }
        }
        
        internal static string _90816d6e_4ff9_4e83_b5b0_1184411a739d {
            get {
                return ResourceManager.GetString("90816d6e-4ff9-4e83-b5b0-1184411a739d", resourceCulture);
            }
        }
        
        internal static string _9086d42a_c5ff_4b9b_b08a_cfee6f1cac88 {
            get {
                return ResourceManager.GetString("9086d42a-c5ff-4b9b-b08a-cfee6f1cac88", resourceCulture);
            }
        }
        
        internal static string _90870af1_e41e_400e_a17c_06c0ea25514d {
            get {
                return ResourceManager.GetString("90870af1-e41e-400e-a17c-06c0ea25514d", resourceCulture);
            }
        }
        
        internal static string _90891fda_934f_47aa_936a_380457bbda18 {
            get {
                return ResourceManager.GetString("90891fda-934f-47aa-936a-380457bbda18", resourceCulture);
            }
        }
        
        internal static string _908967b8_951c_4f19_8a6e_b6eca3cd2e3a {
            get {
                return ResourceManager.GetString("908967b8-951c-4f19-8a6e-b6eca3cd2e3a", resourceCulture);
            }
        }
        
        internal static string _90901139_c8d5_453d_82cd_d56f422b92f8 {
            get {
                return ResourceManager.GetString("90901139-c8d5-453d-82cd-d56f422b92f8", resourceCulture);
            }
        }
        
        internal static string _909610d1_74b6_459d_bc3d_1f6840243454 {
            get {
                return ResourceManager.GetString("909610d1-74b6-459d-bc3d-1f6840243454", resourceCulture);
            }
        }
        
        internal static string _909abf30_d2fa_463b_a1f3_0cda9457a23d {
            get {
                return ResourceManager.GetString("909abf30-d2fa-463b-a1f3-0cda9457a23d", resourceCulture);
            }
        }
        
        internal static string _90acfa77_a7ad_41c8_914d_7de8b1b6dbba {
            get {
                return ResourceManager.GetString("90acfa77-a7ad-41c8-914d-7de8b1b6dbba", resourceCulture);
            }
        }
        
        internal static string _90b27e4c_7b8f_47ad_8acc_b25e90dc6318 {
            get {
                return ResourceManager.GetString("90b27e4c-7b8f-47ad-8acc-b25e90dc6318", resourceCulture);
            }
        }
        
        internal static string _90bb1ce6_aeed_4229_b746_337705badd85 {
            get {
                return ResourceManager.GetString("90bb1ce6-aeed-4229-b746-337705badd85", resourceCulture);
            }
        }
        
        internal static string _90bc03ca_0299_42bb_95db_5307105525ed {
            get {
                return ResourceManager.GetString("90bc03ca-0299-42bb-95db-5307105525ed", resourceCulture);
            }
        }
        
        internal static string _90c6a947_125e_47da_9ab4_cd587c39ab7b {
            get {
                return ResourceManager.GetString("90c6a947-125e-47da-9ab4-cd587c39ab7b", resourceCulture);
            }
        }
        
        internal static string _90c9806c_701c_414e_a53e_c38e299b2cb6 {
            get {
                return ResourceManager.GetString("90c9806c-701c-414e-a53e-c38e299b2cb6", resourceCulture);
            }
        }
        
        internal static string _90deb783_d265_4a19_8d55_e107af5dcf34 {
            get {
                return ResourceManager.GetString("90deb783-d265-4a19-8d55-e107af5dcf34", resourceCulture);
            }
        }
        
        internal static string _90e2b3d2_89c7_475e_aac2_731a2b6f80a9 {
            get {
                return ResourceManager.GetString("90e2b3d2-89c7-475e-aac2-731a2b6f80a9", resourceCulture);
            }
        }
        
        internal static string _90e9256e_1a30_4e03_bf96_feb98515dede {
            get {
                return ResourceManager.GetString("90e9256e-1a30-4e03-bf96-feb98515dede", resourceCulture);
            }
        }
        
        internal static string _90e95e05_3661_4269_85b8_af9871ffe034 {
            get {
                return ResourceManager.GetString("90e95e05-3661-4269-85b8-af9871ffe034", resourceCulture);
            }
        }
        
        internal static string _90f0290f_9c53_444a_bc30_6c99926fa4f2 {
            get {
                return ResourceManager.GetString("90f0290f-9c53-444a-bc30-6c99926fa4f2", resourceCulture);
            }
        }
        
        internal static string _90fe7557_fbb6_4d88_b50a_522796dcbc89 {
            get {
                return ResourceManager.GetString("90fe7557-fbb6-4d88-b50a-522796dcbc89", resourceCulture);
            }
        }
        
        internal static string _90ff9275_a390_4d5a_b89c_d5a7a87e9bac {
            get {
                return ResourceManager.GetString("90ff9275-a390-4d5a-b89c-d5a7a87e9bac", resourceCulture);
            }
        }
        
        internal static string _91025b57_f03b_48d7_93b9_d9ab134d5e1f {
            get {
                return ResourceManager.GetString("91025b57-f03b-48d7-93b9-d9ab134d5e1f", resourceCulture);
            }
        }
        
        internal static string _9106b178_f9df_419b_a9b5_f576723c6cfd {
            get {
                return ResourceManager.GetString("9106b178-f9df-419b-a9b5-f576723c6cfd", resourceCulture);
            }
        }
        
        internal static string _9106d951_100d_4bae_8dea_0e6cb6c20b37 {
            get {
                return ResourceManager.GetString("9106d951-100d-4bae-8dea-0e6cb6c20b37", resourceCulture);
            }
        }
        
        internal static string _910daf29_2129_4488_b01f_034376e35c28 {
            get {
                return ResourceManager.GetString("910daf29-2129-4488-b01f-034376e35c28", resourceCulture);
            }
        }
        
        internal static string _910fe832_fb41_420d_a190_b5a127c33d5f {
            get {
                return ResourceManager.GetString("910fe832-fb41-420d-a190-b5a127c33d5f", resourceCulture);
            }
        }
        
        internal static string _91136865_cf24_4d82_8260_96df0d36210d {
            get {
                return ResourceManager.GetString("91136865-cf24-4d82-8260-96df0d36210d", resourceCulture);
            }
        }
        
        internal static string _9124f731_530e_4550_aacf_c4e15f2cd723 {
            get {
                return ResourceManager.GetString("9124f731-530e-4550-aacf-c4e15f2cd723", resourceCulture);
            }
        }
        
        internal static string _912d7728_3c92_4c26_9809_b6d5553fa79d {
            get {
                return ResourceManager.GetString("912d7728-3c92-4c26-9809-b6d5553fa79d", resourceCulture);
            }
        }
    }
}
