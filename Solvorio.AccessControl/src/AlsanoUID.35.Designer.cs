namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _8ac3af97_a5b3_4558_addf_18b5e9d8d908 {
            get {
                return ResourceManager.GetString("8ac3af97-a5b3-4558-addf-18b5e9d8d908", resourceCulture);
            }
        }
        
        internal static string _8ac4b90a_99dc_473e_a81c_810a427512f0 {
            get {
                return ResourceManager.GetString("8ac4b90a-99dc-473e-a81c-810a427512f0", resourceCulture);
            }
        }
        
        internal static string _8ac9629e_d23c_441c_82bb_1e0f12974fe4 {
            get {
                return ResourceManager.GetString("8ac9629e-d23c-441c-82bb-1e0f12974fe4", resourceCulture);
            }
        }
        
        internal static string _8acae732_4acf_4c00_a125_f7f620d6dd7f {
            get {
                return ResourceManager.GetString("8acae732-4acf-4c00-a125-f7f620d6dd7f", resourceCulture);
            }
        }
        
        internal static string _8acc5a5f_f469_4f13_8d04_6e7d2b78ee70 {
            get {
                return ResourceManager.GetString("8acc5a5f-f469-4f13-8d04-6e7d2b78ee70", resourceCulture);
            }
        }
        
        internal static string _8acc995f_332e_4189_b38a_dc150942125a {
            get {
                return ResourceManager.GetString("8acc995f-332e-4189-b38a-dc150942125a", resourceCulture);
            }
        }
        
        internal static string _8ad38c92_a8cd_423c_bc00_065750ec2aff {
            get {
                return ResourceManager.GetString("8ad38c92-a8cd-423c-bc00-065750ec2aff", resourceCulture);
            }
        }
        
        internal static string _8ad70367_bc25_42b6_bd67_9a0065e8ea88 {
            get {
                return ResourceManager.GetString("8ad70367-bc25-42b6-bd67-9a0065e8ea88", resourceCulture);
            }
        }
        
        internal static string _8adf9a20_82e1_4fa2_927b_40d32b2da81a {
            get {
                return ResourceManager.GetString("8adf9a20-82e1-4fa2-927b-40d32b2da81a", resourceCulture);
            }
        }
        
        internal static string _8ae6b7e7_9a44_48c0_9a93_e93d80f8d37b {
            get {
                return ResourceManager.GetString("8ae6b7e7-9a44-48c0-9a93-e93d80f8d37b", resourceCulture);
            }
        }
        
        internal static string _8ae82eb5_34de_4139_a0bf_e89cd45a5b40 {
            get {
                return ResourceManager.GetString("8ae82eb5-34de-4139-a0bf-e89cd45a5b40", resourceCulture);
            }
        }
        
        internal static string _8ae8df49_c3d5_488c_a72f_cdd506db44db {
            get {
                return ResourceManager.GetString("8ae8df49-c3d5-488c-a72f-cdd506db44db", resourceCulture);
            }
        }
        
        internal static string _8aea0906_2d48_4873_add4_13a0df8a9a71 {
            get {
                return ResourceManager.GetString("8aea0906-2d48-4873-add4-13a0df8a9a71", resourceCulture);
            }
        }
        
        internal static string _8af3b18f_48e9_4080_be38_ecd3a3958e2e {
            get {
                return ResourceManager.GetString("8af3b18f-48e9-4080-be38-ecd3a3958e2e", resourceCulture);
            }
        }
        
        internal static string _8af3ff94_6865_41a6_b3d8_951fbe5340c3 {
            get {
                return ResourceManager.GetString("8af3ff94-6865-41a6-b3d8-951fbe5340c3", resourceCulture);
            }
        }
        
        internal static string _8b0d3bef_a231_4305_8133_1aea4a660b43 {
            get {
                return ResourceManager.GetString("8b0d3bef-a231-4305-8133-1aea4a660b43", resourceCulture);
            }
        }
        
        internal static string _8b160bdc_58b6_487a_9fe8_e96decac580b {
            get {
                return ResourceManager.GetString("8b160bdc-58b6-487a-9fe8-e96decac580b", resourceCulture);
            }
        }
        
        internal static string _8b1ded47_f722_4daf_863f_22e4bfbcd7ec {
            get {
                return ResourceManager.GetString("8b1ded47-f722-4daf-863f-22e4bfbcd7ec", resourceCulture);
            }
        }
        
        internal static string _8b22b213_2add_4b9e_b2ce_ef086990581f {
            get {
                return ResourceManager.GetString("8b22b213-2add-4b9e-b2ce-ef086990581f", resourceCulture);
            }
        }
        
        internal static string _8b25fde3_09df_4ea2_b569_0297d58ec12b {
            get {
                return ResourceManager.GetString("8b25fde3-09df-4ea2-b569-0297d58ec12b", resourceCulture);
            }
        }
        
        internal static string _8b2b8a23_9f9a_4c2f_a75d_600962342184 {
            get {
                return ResourceManager.GetString("8b2b8a23-9f9a-4c2f-a75d-600962342184", resourceCulture);
            }
        }
        
        internal static string _8b2ff6b6_0c9a_4809_816d_ba1a50bc7770 {
            get {
                return ResourceManager.GetString("8b2ff6b6-0c9a-4809-816d-ba1a50bc7770", resourceCulture);
            }
        }
        
        internal static string _8b306594_34b0_46ed_88fc_49b32238b67b {
            get {
                return ResourceManager.GetString("8b306594-34b0-46ed-88fc-49b32238b67b", resourceCulture);
            }
        }
        
        internal static string _8b30e776_efa1_4d70_a7ef_7d546f6d85be {
            get {
                return ResourceManager.GetString("8b30e776-efa1-4d70-a7ef-7d546f6d85be", resourceCulture);
            }
        }
        
        internal static string _8b347cdd_29d8_41ed_a474_1c541f27cdcc {
            get {
                return ResourceManager.GetString("8b347cdd-29d8-41ed-a474-1c541f27cdcc", resourceCulture);
            }
        }
        
        internal static string _8b375313_e53b_4fce_8f95_ddab635cfd58 {
            get {
                return ResourceManager.GetString("8b375313-e53b-4fce-8f95-ddab635cfd58", resourceCulture);
            }
        }
        
        internal static string _8b3a4ade_0c7b_4820_902d_7536cdc49444 {
            get {
                return ResourceManager.GetString("8b3a4ade-0c7b-4820-902d-7536cdc49444", resourceCulture);
            }
        }
        
        internal static string _8b489af4_f777_4306_8404_c815a3726407 {
            get {
                return ResourceManager.GetString("8b489af4-f777-4306-8404-c815a3726407", resourceCulture);
            }
        }
        
        internal static string _8b490850_9398_4605_9cf6_67b3f54431e3 {
            get {
                return ResourceManager.GetString("8b490850-9398-4605-9cf6-67b3f54431e3", resourceCulture);
            }
        }
        
        internal static string _8b4b09dc_ca11_45cf_b620_b79f765cd09c {
            get {
                return ResourceManager.GetString("8b4b09dc-ca11-45cf-b620-b79f765cd09c", resourceCulture);
            }
        }
        
        internal static string _8b51685e_1613_4cc5_98f1_8522dd4cf6cd {
            get {
                return ResourceManager.GetString("8b51685e-1613-4cc5-98f1-8522dd4cf6cd", resourceCulture);
            }
        }
        
        internal static string _8b5d0b5f_8c88_45ca_b9d6_cdc7d1972201 {
            get {
                return ResourceManager.GetString("8b5d0b5f-8c88-45ca-b9d6-cdc7d1972201", resourceCulture);
            }
        }
        
        internal static string _8b5e6677_8ccd_4f87_871e_fffe5754b684 {
            get {
                return ResourceManager.GetString("8b5e6677-8ccd-4f87-871e-fffe5754b684", resourceCulture);
            }
        }
        
        internal static string _8b5ed42b_f696_4b9c_946e_3cd066f5f733 {
            get {
                return ResourceManager.GetString("8b5ed42b-f696-4b9c-946e-3cd066f5f733", resourceCulture);
            }
        }
        
        internal static string _8b614215_9a81_4ab5_b08c_00708728dd0e {
            get {
                return ResourceManager.GetString("8b614215-9a81-4ab5-b08c-00708728dd0e", resourceCulture);
            }
        }
        
        internal static string _8b64175e_1de3_4389_825e_37fc0343b4ef {
            get {
                return ResourceManager.GetString("8b64175e-1de3-4389-825e-37fc0343b4ef", resourceCulture);
            }
        }
        
        internal static string _8b64b4fb_07c7_4e64_8c03_27956a88fc4b {
            get {
                return ResourceManager.GetString("8b64b4fb-07c7-4e64-8c03-27956a88fc4b", resourceCulture);
            }
        }
        
        internal static string _8b726a09_9865_4e0b_8e6d_282099babcd3 {
            get {
                return ResourceManager.GetString("8b726a09-9865-4e0b-8e6d-282099babcd3", resourceCulture);
            }
        }
        
        internal static string _8b736122_9a6e_4139_bc6f_9b50ae1cff12 {
            get {
                return ResourceManager.GetString("8b736122-9a6e-4139-bc6f-9b50ae1cff12", resourceCulture);
            }
        }
        
        internal static string _8b77c9da_75dc_4014_ad9b_de280943ccab {
            get {
                return ResourceManager.GetString("8b77c9da-75dc-4014-ad9b-de280943ccab", resourceCulture);
            }
        }
        
        internal static string _8b7f0c55_70ce_47ff_9297_f770056bc2db {
            get {
                return ResourceManager.GetString("8b7f0c55-70ce-47ff-9297-f770056bc2db", resourceCulture);
            }
        }
        
        internal static string _8b846ec7_4685_4e45_9f7e_95bd3dc60c1d {
            get {
                return ResourceManager.GetString("8b846ec7-4685-4e45-9f7e-95bd3dc60c1d", resourceCulture);
            }
        }
        
        internal static string _8b86fd5f_6369_446b_a547_56fb63570c6d {
            get {
                return ResourceManager.GetString("8b86fd5f-6369-446b-a547-56fb63570c6d", resourceCulture);
            }
        }
        
        internal static string _8b88c67c_1833_42b9_a406_2896182c17c8 {
            get {
                return ResourceManager.GetString("8b88c67c-1833-42b9-a406-2896182c17c8", resourceCulture);
            }
        }
        
        internal static string _8b8db074_73a8_46ff_bb90_d7996fc14bdf {
            get {
                return ResourceManager.GetString("8b8db074-73a8-46ff-bb90-d7996fc14bdf", resourceCulture);
            }
        }
        
        internal static string _8b954502_0633_47cb_9796_1096a300ce24 {
            get {
                return ResourceManager.GetString("8b954502-0633-47cb-9796-1096a300ce24", resourceCulture);
            }
        }
        
        internal static string _8b99f54e_5c67_4d4b_84ab_83287b761661 {
            get {
                return ResourceManager.GetString("8b99f54e-5c67-4d4b-84ab-83287b761661", resourceCulture);
            }
        }
        
        internal static string _8b9cc655_584c_418f_9b8e_384f09474022 {
            get {
                return ResourceManager.GetString("8b9cc655-584c-418f-9b8e-384f09474022", resourceCulture);
            }
        }
        
        internal static string _8b9d37ac_b329_4dbd_9637_230c5148d121 {
            get {
                return ResourceManager.GetString("8b9d37ac-b329-4dbd-9637-230c5148d121", resourceCulture);
            }
        }
        
        internal static string _8ba4b310_b234_4998_9e3d_51ffc920aedd {
            get {
                return ResourceManager.GetString("8ba4b310-b234-4998-9e3d-51ffc920aedd", resourceCulture);
            }
        }
        
        internal static string _8ba4c138_37a1_40c9_b3d9_a33ef76f4b71 {
            get {
                return ResourceManager.GetString("8ba4c138-37a1-40c9-b3d9-a33ef76f4b71", resourceCulture);
            }
        }
        
        internal static string _8bbe57cd_9474_4653_874d_955fcebf2b76 {
            get {
                return ResourceManager.GetString("8bbe57cd-9474-4653-874d-955fcebf2b76", resourceCulture);
            }
        }
        
        internal static string _8bc3a1d0_360b_450b_9b94_fe91a14c8034 {
            get {
                return ResourceManager.GetString("8bc3a1d0-360b-450b-9b94-fe91a14c8034", resourceCulture);
            }
        }
        
        internal static string _8bc40189_0a3d_4b00_9fd2_ff630ee951b1 {
            get {
                return ResourceManager.GetString("8bc40189-0a3d-4b00-9fd2-ff630ee951b1", resourceCulture);
            }
        }
        
        internal static string _8bc78d23_a873_4c6b_8e47_2889bde4e640 {
            get {
                return ResourceManager.GetString("8bc78d23-a873-4c6b-8e47-2889bde4e640", resourceCulture);
            }
        }
        
        internal static string _8be39700_d4ae_41e3_a27f_dc9eb7ebd9c4 {
            get {
                return ResourceManager.GetString("8be39700-d4ae-41e3-a27f-dc9eb7ebd9c4", resourceCulture);
            }
        }
        
        internal static string _8bed1fe7_b5a0_4be1_896c_81aae785742c {
            get {
                return ResourceManager.GetString("8bed1fe7-b5a0-4be1-896c-81aae785742c", resourceCulture);
            }
        }
        
        internal static string _8bedc0f4_6079_453c_b87c_2ae23bea0bb8 {
            get {
                return ResourceManager.GetString("8bedc0f4-6079-453c-b87c-2ae23bea0bb8", resourceCulture);
            }
        }
        
        internal static string _8bf1df8f_0009_4d06_a29c_068fdd63f303 {
            get {
                return ResourceManager.GetString("8bf1df8f-0009-4d06-a29c-068fdd63f303", resourceCulture);
            }
        }
        
        internal static string _8bf618d3_976a_4a22_9feb_22ba56cf69e2 {
            get {
                return ResourceManager.GetString("8bf618d3-976a-4a22-9feb-22ba56cf69e2", resourceCulture);
            }
        }
        
        internal static string _8bf67fab_455b_4f86_a4cc_aa3b28396094 {
            get {
                return ResourceManager.GetString("8bf67fab-455b-4f86-a4cc-aa3b28396094", resourceCulture);
            }
        }
        
        internal static string _8c018202_866b_401c_b5a6_63ca1d008a41 {
            get {
                return ResourceManager.GetString("8c018202-866b-401c-b5a6-63ca1d008a41", resourceCulture);
            }
        }
        
        internal static string _8c09c882_6596_48b3_9dcb_58b903bd8400 {
            get {
                return ResourceManager.GetString("8c09c882-6596-48b3-9dcb-58b903bd8400", resourceCulture);
            }
        }
        
        internal static string _8c13134b_a5d9_466c_bb58_c0af10523777 {
            get {
                return ResourceManager.GetString("8c13134b-a5d9-466c-bb58-c0af10523777", resourceCulture);
            }
        }
        
        internal static string _8c1647fb_f82b_4ada_9e73_978f87919c6f {
            get {
                return ResourceManager.GetString("8c1647fb-f82b-4ada-9e73-978f87919c6f", resourceCulture);
            }
        }
        
        internal static string _8c1bb885_d56b_4702_bc3a_2217b06dffa0 {
            get {
                return ResourceManager.GetString("8c1bb885-d56b-4702-bc3a-2217b06dffa0", resourceCulture);
            }
        }
        
        internal static string _8c2b4e56_3c75_4e78_92e7_3c7ce1233f50 {
            get {
                return ResourceManager.GetString("8c2b4e56-3c75-4e78-92e7-3c7ce1233f50", resourceCulture);
            }
        }
        
        internal static string _8c2c35ae_3e34_4858_96b0_f200e286529c {
            get {
                return ResourceManager.GetString("8c2c35ae-3e34-4858-96b0-f200e286529c", resourceCulture);
            }
        }
        
        internal static string _8c2fe44b_258d_4699_9a26_4151b3bc216f {
            get {
                return ResourceManager.GetString("8c2fe44b-258d-4699-9a26-4151b3bc216f", resourceCulture);
            }
        }
        
        internal static string _8c36aec2_731d_4461_bc6a_8b729a8c86df {
            get {
                return ResourceManager.GetString("8c36aec2-731d-4461-bc6a-8b729a8c86df", resourceCulture);
            }
        }
        
        internal static string _8c3a27eb_dabc_4652_8286_637ca24c4980 {
            get {
                return ResourceManager.GetString("8c3a27eb-dabc-4652-8286-637ca24c4980", resourceCulture);
            }
        }
        
        internal static string _8c426952_4bfa_4934_ab1f_6d5a947d707a {
            get {
                return ResourceManager.GetString("8c426952-4bfa-4934-ab1f-6d5a947d707a", resourceCulture);
            }
        }
        
        internal static string _8c4669fa_a00c_4a5f_882e_9141e7c7ec99 {
            get {
                return ResourceManager.GetString("8c4669fa-a00c-4a5f-882e-9141e7c7ec99", resourceCulture);
            }
        }
        
        internal static string _8c535d8e_8306_4945_bdde_2bd880fb50f4 {
            get {
                return ResourceManager.GetString("8c535d8e-8306-4945-bdde-2bd880fb50f4", resourceCulture);
            }
        }
        
        internal static string _8c6dd3d5_3d81_4054_8201_44632a9ffe75 {
            get {
                return ResourceManager.GetString("8c6dd3d5-3d81-4054-8201-44632a9ffe75", resourceCulture);
            }
        }
        
        internal static string _8c7a8579_8368_4ae2_898c_94aa49634ea8 {
            get {
                return ResourceManager.GetString("8c7a8579-8368-4ae2-898c-94aa49634ea8", resourceCulture);
            }
        }
        
        internal static string _8c8c5bac_c8a3_4f86_99bf_2535202e63e2 {
            get {
                return ResourceManager.GetString("8c8c5bac-c8a3-4f86-99bf-2535202e63e2", resourceCulture);
            }
        }
        
        internal static string _8c9cd911_4ee2_415c_b6e4_066357e8e0a4 {
            get {
                return ResourceManager.GetString("8c9cd911-4ee2-415c-b6e4-066357e8e0a4", resourceCulture);
            }
        }
        
        internal static string _8c9f6de5_9663_4745_86c8_2b07993df699 {
            get {
                return ResourceManager.GetString("8c9f6de5-9663-4745-86c8-2b07993df699", resourceCulture);
            }
        }
        
        internal static string _8ca15379_1cca_4e5c_a495_8ea95e2e59a4 {
            get {
                return ResourceManager.GetString("8ca15379-1cca-4e5c-a495-8ea95e2e59a4", resourceCulture);
            }
        }
        
        internal static string _8ca2542d_e6a1_4cf4_82e1_b95021f002ac {
            get {
                return ResourceManager.GetString("8ca2542d-e6a1-4cf4-82e1-b95021f002ac", resourceCulture);
            }
        }
        
        internal static string _8ca27e5b_608f_44e1_9b66_9d35a18daeee {
            get {
                return ResourceManager.GetString("8ca27e5b-608f-44e1-9b66-9d35a18daeee", resourceCulture);
            }
        }
        
        internal static string _8cab8e66_ce0d_4892_b82e_7d257d80a7dd {
            get {
                return ResourceManager.GetString("8cab8e66-ce0d-4892-b82e-7d257d80a7dd", resourceCulture);
            }
        }
        
        internal static string _8cac34f5_58e7_4aa6_bbe4_5207f2cceba6 {
            get {
                return ResourceManager.GetString("8cac34f5-58e7-4aa6-bbe4-5207f2cceba6", resourceCulture);
            }
        }
        
        internal static string _8cb251a7_1b34_475b_8c67_a6afe6614bfd {
            get {
                return ResourceManager.GetString("8cb251a7-1b34-475b-8c67-a6afe6614bfd", resourceCulture);
            }
        }
        
        internal static string _8cb2cd66_dd8b_4dfc_a4bb_dd9ca9f99e71 {
            get {
                return ResourceManager.GetString("8cb2cd66-dd8b-4dfc-a4bb-dd9ca9f99e71", resourceCulture);
            }
        }
        
        internal static string _8cbcf6de_3720_4e69_85d6_4c1d3348790a {
            get {
                return ResourceManager.GetString("8cbcf6de-3720-4e69-85d6-4c1d3348790a", resourceCulture);
            }
        }
        
        internal static string _8cc6c45a_9b40_44a2_a092_433e965f11b0 {
            get {
                return ResourceManager.GetString("8cc6c45a-9b40-44a2-a092-433e965f11b0", resourceCulture);
            }
        }
        
        internal static string _8cd11b1b_95b9_4401_b8ea_ba76e9cfdd8c {
            get {
                return ResourceManager.GetString("8cd11b1b-95b9-4401-b8ea-ba76e9cfdd8c", resourceCulture);
            }
        }
        
        internal static string _8cd671ba_583c_4cfe_9a5d_e007f4e47dcf {
            get {
                return ResourceManager.GetString("8cd671ba-583c-4cfe-9a5d-e007f4e47dcf", resourceCulture);
            }
        }
        
        internal static string _8ce86493_b57b_4561_9d3f_ebb145d1c3e6 {
            get {
                return ResourceManager.GetString("8ce86493-b57b-4561-9d3f-ebb145d1c3e6", resourceCulture);
            }
        }
        
        internal static string _8ce897f6_4a56_4581_8083_3b55f673ae4d {
            get {
                return ResourceManager.GetString("8ce897f6-4a56-4581-8083-3b55f673ae4d", resourceCulture);
            }
        }
        
        internal static string _8ce8fac5_da8b_44a0_be4a_860701d4c971 {
            get {
                return ResourceManager.GetString("8ce8fac5-da8b-44a0-be4a-860701d4c971", resourceCulture);
            }
        }
        
        internal static string _8ce95f82_bfae_48e1_aff1_b0256a45865e {
            get {
                return ResourceManager.GetString("8ce95f82-bfae-48e1-aff1-b0256a45865e", resourceCulture);
            }
        }
        
        internal static string _8ce9645d_1004_40e9_bee6_0a2dd41ff3d2 {
            get {
                return ResourceManager.GetString("8ce9645d-1004-40e9-bee6-0a2dd41ff3d2", resourceCulture);
            }
        }
        
        internal static string _8cf147d5_e5a4_40b9_a5a4_72e9c7512c0b {
            get {
                return ResourceManager.GetString("8cf147d5-e5a4-40b9-a5a4-72e9c7512c0b", resourceCulture);
            }
        }
        
        internal static string _8cf6df5d_3d63_486d_a85e_39fa19eb2d15 {
            get {
                return ResourceManager.GetString("8cf6df5d-3d63-486d-a85e-39fa19eb2d15", resourceCulture);
            }
        }
        
        internal static string _8cf96159_31aa_4567_9fe8_0907a7b2c98f {
            get {
                return ResourceManager.GetString("8cf96159-31aa-4567-9fe8-0907a7b2c98f", resourceCulture);
            }
        }
        
        internal static string _8d05db0a_20d9_41c9_bf12_d512c8efeab9 {
            get {
                return ResourceManager.GetString("8d05db0a-20d9-41c9-bf12-d512c8efeab9", resourceCulture);
            }
        }
        
        internal static string _8d07fa86_c6da_429a_973c_f6440510f1a7 {
            get {
                return ResourceManager.GetString("8d07fa86-c6da-429a-973c-f6440510f1a7", resourceCulture);
            }
        }
        
        internal static string _8d11faf3_7366_480c_be78_b55ba98c0c30 {
            get {
                return ResourceManager.GetString("8d11faf3-7366-480c-be78-b55ba98c0c30", resourceCulture);
            }
        }
        
        internal static string _8d159b02_4aeb_48da_a8d8_93a626cbee06 {
            get {
                return ResourceManager.GetString("8d159b02-4aeb-48da-a8d8-93a626cbee06", resourceCulture);
            }
        }
        
        internal static string _8d17bb0e_1f73_410c_aab6_f81def5e7388 {
            get {
                return ResourceManager.GetString("8d17bb0e-1f73-410c-aab6-f81def5e7388", resourceCulture);
            }
        }
        
        internal static string _8d1e7c6a_fdea_44fb_bb4b_3249139813e9 {
            get {
                return ResourceManager.GetString("8d1e7c6a-fdea-44fb-bb4b-3249139813e9", resourceCulture);
            }
        }
        
        internal static string _8d2375d2_d52a_4acc_9b2f_eea991b88c2f {
            get {
                return ResourceManager.GetString("8d2375d2-d52a-4acc-9b2f-eea991b88c2f", resourceCulture);
            }
        }
        
        internal static string _8d27b7ea_d178_4609_8b6a_a4ec18f1ca93 {
            get {
                return ResourceManager.GetString("8d27b7ea-d178-4609-8b6a-a4ec18f1ca93", resourceCulture);
            }
        }
        
        internal static string _8d2fdfe1_5b9e_4e61_acf1_bd1461808935 {
            get {
                return ResourceManager.GetString("8d2fdfe1-5b9e-4e61-acf1-bd1461808935", resourceCulture);
            }
        }
        
        internal static string _8d31fdb7_39ce_4733_9b51_8cbb1975771e {
            get {
                return ResourceManager.GetString("8d31fdb7-39ce-4733-9b51-8cbb1975771e", resourceCulture);
            }
        }
        
        internal static string _8d3f4944_cd89_47a6_bfd0_9eac2dfe5e91 {
            get {
                return ResourceManager.GetString("8d3f4944-cd89-47a6-bfd0-9eac2dfe5e91", resourceCulture);
            }
        }
        
        internal static string _8d44e0a0_a730_4d1b_9098_f1c60068be03 {
            get {
                return ResourceManager.GetString("8d44e0a0-a730-4d1b-9098-f1c60068be03", resourceCulture);
            }
        }
        
        internal static string _8d47c8d1_3bbb_4c69_8f02_512d014cc255 {
            get {
                return ResourceManager.GetString("8d47c8d1-3bbb-4c69-8f02-512d014cc255", resourceCulture);
            }
        }
        
        internal static string _8d4bc62a_faf8_444a_8949_93d816eb9876 {
            get {
                return ResourceManager.GetString("8d4bc62a-faf8-444a-8949-93d816eb9876", resourceCulture);
            }
        }
        
        internal static string _8d4f5c4c_90a2_4049_a17a_3c7d14d1c33d {
            get {
                return ResourceManager.GetString("8d4f5c4c-90a2-4049-a17a-3c7d14d1c33d", resourceCulture);
            }
        }
        
        internal static string _8d5680e7_e5f0_414b_92c5_dced10d7574c {
            get {
                return ResourceManager.GetString("8d5680e7-e5f0-414b-92c5-dced10d7574c", resourceCulture);
            }
        }
        
        internal static string _8d59e09c_86db_400c_9642_06a963e38f7b {
            get {
                return ResourceManager.GetString("8d59e09c-86db-400c-9642-06a963e38f7b", resourceCulture);
            }
        }
        
        internal static string _8d5d1d84_58bb_497b_88df_252cabbade8e {
            get {
                return ResourceManager.GetString("8d5d1d84-58bb-497b-88df-252cabbade8e", resourceCulture);
            }
        }
        
        internal static string _8d5e9b0e_27fb_48e5_9e5b_f4b1eaeb60b5 {
            get {
                return ResourceManager.GetString("8d5e9b0e-27fb-48e5-9e5b-f4b1eaeb60b5", resourceCulture);
            }
        }
        
        internal static string _8d646f7f_e87c_4d50_95ce_0197eaca95ac {
            get {
                return ResourceManager.GetString("8d646f7f-e87c-4d50-95ce-0197eaca95ac", resourceCulture);
            }
        }
        
        internal static string _8d68b1eb_811e_40f3_b75c_1c88c5c721b5 {
            get {
                return ResourceManager.GetString("8d68b1eb-811e-40f3-b75c-1c88c5c721b5", resourceCulture);
            }
        }
        
        internal static string _8d6afd6f_01f7_4297_970c_f18a7b9bc966 {
            get {
                return ResourceManager.GetString("8d6afd6f-01f7-4297-970c-f18a7b9bc966", resourceCulture);
            }
        }
        
        internal static string _8d6dd675_ac2f_4a79_a468_4bf9f0c6cf7a {
            get {
                return ResourceManager.GetString("8d6dd675-ac2f-4a79-a468-4bf9f0c6cf7a", resourceCulture);
            }
        }
        
        internal static string _8d6e477a_e6bb_49dd_a9a2_101c9c8328a6 {
            get {
                return ResourceManager.GetString("8d6e477a-e6bb-49dd-a9a2-101c9c8328a6", resourceCulture);
            }
        }
        
        internal static string _8d712d78_eff7_42d9_8e4d_fad97c38cd68 {
            get {
                return ResourceManager.GetString("8d712d78-eff7-42d9-8e4d-fad97c38cd68", resourceCulture);
            }
        }
        
        internal static string _8d716b0c_5a42_48db_9ef7_782c7928c153 {
            get {
                return ResourceManager.GetString("8d716b0c-5a42-48db-9ef7-782c7928c153", resourceCulture);
            }
        }
        
        internal static string _8d77cd6e_e8c2_4d50_966b_c574edef3c00 {
            get {
                return ResourceManager.GetString("8d77cd6e-e8c2-4d50-966b-c574edef3c00", resourceCulture);
            }
        }
        
        internal static string _8d7958c3_b639_410a_a834_a64ad472cbad {
            get {
                return ResourceManager.GetString("8d7958c3-b639-410a-a834-a64ad472cbad", resourceCulture);
            }
        }
        
        internal static string _8d7b221a_306b_4b1e_95b6_b11aebbe68db {
            get {
                return ResourceManager.GetString("8d7b221a-306b-4b1e-95b6-b11aebbe68db", resourceCulture);
            }
        }
        
        internal static string _8d8626fe_4395_449b_a898_487a2459db82 {
            get {
                return ResourceManager.GetString("8d8626fe-4395-449b-a898-487a2459db82", resourceCulture);
            }
        }
        
        internal static string _8d8d4c90_743e_4089_9176_a14b79ac3989 {
            get {
                return ResourceManager.GetString("8d8d4c90-743e-4089-9176-a14b79ac3989", resourceCulture);
            }
        }
        
        internal static string _8d955829_cd8e_4985_bf26_08c638a83574 {
            get {
                return ResourceManager.GetString("8d955829-cd8e-4985-bf26-08c638a83574", resourceCulture);
            }
        }
        
        internal static string _8d9c1aa8_a10a_469c_b0b8_7ece739da9ea {
            get {
                return ResourceManager.GetString("8d9c1aa8-a10a-469c-b0b8-7ece739da9ea", resourceCulture);
            }
        }
        
        internal static string _8d9d775e_e6c4_49fe_8785_4455e45c90b5 {
            get {
                return ResourceManager.GetString("8d9d775e-e6c4-49fe-8785-4455e45c90b5", resourceCulture);
            }
        }
        
        internal static string _8da4670d_9e28_4dce_8478_f5cc3287ffb8 {
            get {
                return ResourceManager.GetString("8da4670d-9e28-4dce-8478-f5cc3287ffb8", resourceCulture);
            }
        }
        
        internal static string _8da47fd7_9b80_4c60_bb47_3de58363d662 {
            get {
                return ResourceManager.GetString("8da47fd7-9b80-4c60-bb47-3de58363d662", resourceCulture);
            }
        }
        
        internal static string _8da60c05_9152_43c5_bffd_6eb12daea125 {
            get {
                return ResourceManager.GetString("8da60c05-9152-43c5-bffd-6eb12daea125", resourceCulture);
            }
        }
        
        internal static string _8dac04d5_4cc9_4c7f_9bb9_714e5402cf30 {
            get {
                return ResourceManager.GetString("8dac04d5-4cc9-4c7f-9bb9-714e5402cf30", resourceCulture);
            }
        }
        
        internal static string _8db40012_a19f_4d99_9696_b11969797e30 {
            get {
                return ResourceManager.GetString("8db40012-a19f-4d99-9696-b11969797e30", resourceCulture);
            }
        }
        
        internal static string _8db728c2_926a_4fa9_abab_0618e4bb6aed {
            get {
                return ResourceManager.GetString("8db728c2-926a-4fa9-abab-0618e4bb6aed", resourceCulture);
            }
        }
        
        internal static string _8db886b2_31d2_465d_91fa_15941613c903 {
            get {
                return ResourceManager.GetString("8db886b2-31d2-465d-91fa-15941613c903", resourceCulture);
            }
        }
        
        internal static string _8dc449d9_1baa_4053_beca_8c43b1248bfe {
            get {
                return ResourceManager.GetString("8dc449d9-1baa-4053-beca-8c43b1248bfe", resourceCulture);
            }
        }
    }
}
