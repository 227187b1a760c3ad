namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _2777f343_ce31_43f1_a307_00ba0bf433f8 {
            get {
                return ResourceManager.GetString("2777f343-ce31-43f1-a307-00ba0bf433f8", resourceCulture);
            }
        }
        
        internal static string _2778d857_4779_40c1_b109_4ad48b29c451 {
            get {
                return ResourceManager.GetString("2778d857-4779-40c1-b109-4ad48b29c451", resourceCulture);
            }
        }
        
        internal static string _27852558_405b_47a4_b0e0_9dc257768943 {
            get {
                return ResourceManager.GetString("27852558-405b-47a4-b0e0-9dc257768943", resourceCulture);
            }
        }
        
        internal static string _278a5673_074e_4e73_97fc_64e98941ad9b {
            get {
                return ResourceManager.GetString("278a5673-074e-4e73-97fc-64e98941ad9b", resourceCulture);
            }
        }
        
        internal static string _27a827e7_f482_43d3_86ef_64a18d107d81 {
            get {
                return ResourceManager.GetString("27a827e7-f482-43d3-86ef-64a18d107d81", resourceCulture);
            }
        }
        
        internal static string _27a9f66c_4401_45dc_ac3f_bbaea02a00e0 {
            get {
                return ResourceManager.GetString("27a9f66c-4401-45dc-ac3f-bbaea02a00e0", resourceCulture);
            }
        }
        
        internal static string _27c4db70_99a1_4a50_87f7_4d0b105a41a0 {
            get {
                return ResourceManager.GetString("27c4db70-99a1-4a50-87f7-4d0b105a41a0", resourceCulture);
            }
        }
        
        internal static string _27ca6ad9_94aa_410a_85c5_70b5583c5598 {
            get {
                return ResourceManager.GetString("27ca6ad9-94aa-410a-85c5-70b5583c5598", resourceCulture);
            }
        }
        
        internal static string _27cf164d_52ce_470d_8b02_0eeac61d35f6 {
            get {
                return ResourceManager.GetString("27cf164d-52ce-470d-8b02-0eeac61d35f6", resourceCulture);
            }
        }
        
        internal static string _27d14c2e_eeb0_4b90_b68b_682268250659 {
            get {
                return ResourceManager.GetString("27d14c2e-eeb0-4b90-b68b-682268250659", resourceCulture);
            }
        }
        
        internal static string _27d68a56_ec74_4d1b_be87_b126e61c3494 {
            get {
                return ResourceManager.GetString("27d68a56-ec74-4d1b-be87-b126e61c3494", resourceCulture);
            }
        }
        
        internal static string _27d9a55c_c3f0_4dd4_abab_e77017b8f3ef {
            get {
                return ResourceManager.GetString("27d9a55c-c3f0-4dd4-abab-e77017b8f3ef", resourceCulture);
            }
        }
        
        internal static string _27da25b8_6efa_4998_933e_23ca17950587 {
            get {
                return ResourceManager.GetString("27da25b8-6efa-4998-933e-23ca17950587", resourceCulture);
            }
        }
        
        internal static string _27deeef7_0179_4210_a2b9_d9bee4d2389b {
            get {
                return ResourceManager.GetString("27deeef7-0179-4210-a2b9-d9bee4d2389b", resourceCulture);
            }
        }
        
        internal static string _27e08ca3_a7a2_4b11_b3e8_7d0e3df4d13a {
            get {
                return ResourceManager.GetString("27e08ca3-a7a2-4b11-b3e8-7d0e3df4d13a", resourceCulture);
            }
        }
        
        internal static string _27e79ecd_1e75_4ef0_9d91_a888f759fca7 {
            get {
                return ResourceManager.GetString("27e79ecd-1e75-4ef0-9d91-a888f759fca7", resourceCulture);
            }
        }
        
        internal static string _27e9ddf0_c6b6_4af4_894f_65a8944052eb {
            get {
                return ResourceManager.GetString("27e9ddf0-c6b6-4af4-894f-65a8944052eb", resourceCulture);
            }
        }
        
        internal static string _27f37995_4c0f_4881_a152_53fe780137e6 {
            get {
                return ResourceManager.GetString("27f37995-4c0f-4881-a152-53fe780137e6", resourceCulture);
            }
        }
        
        internal static string _27f3c590_5c79_4ce7_831d_502e6a53e769 {
            get {
                return ResourceManager.GetString("27f3c590-5c79-4ce7-831d-502e6a53e769", resourceCulture);
            }
        }
        
        internal static string _27fd94ed_e203_4ad5_9fb8_4bacf0e1551f {
            get {
                return ResourceManager.GetString("27fd94ed-e203-4ad5-9fb8-4bacf0e1551f", resourceCulture);
            }
        }
        
        internal static string _27ff1a8e_f429_4db0_9713_5e48cb55fd0a {
            get {
                return ResourceManager.GetString("27ff1a8e-f429-4db0-9713-5e48cb55fd0a", resourceCulture);
            }
        }
        
        internal static string _280545b2_025e_4860_bebc_0de257859b17 {
            get {
                return ResourceManager.GetString("280545b2-025e-4860-bebc-0de257859b17", resourceCulture);
            }
        }
        
        internal static string _2807e5cc_4860_4a90_a45c_5c2848b15d4c {
            get {
                return ResourceManager.GetString("2807e5cc-4860-4a90-a45c-5c2848b15d4c", resourceCulture);
            }
        }
        
        internal static string _281067e6_a2d9_4c06_8359_caea031331ba {
            get {
                return ResourceManager.GetString("281067e6-a2d9-4c06-8359-caea031331ba", resourceCulture);
            }
        }
        
        internal static string _28125e3a_cbee_4e0b_9470_df3ce9bc0bed {
            get {
                return ResourceManager.GetString("28125e3a-cbee-4e0b-9470-df3ce9bc0bed", resourceCulture);
            }
        }
        
        internal static string _28183002_ff67_499b_ad97_741a97311dc5 {
            get {
                return ResourceManager.GetString("28183002-ff67-499b-ad97-741a97311dc5", resourceCulture);
            }
        }
        
        internal static string _281b1219_9aa7_4277_8e03_215d5e97e02e {
            get {
                return ResourceManager.GetString("281b1219-9aa7-4277-8e03-215d5e97e02e", resourceCulture);
            }
        }
        
        internal static string _282fbef5_340c_4b9b_b8ce_7c0f9b01e88a {
            get {
                return ResourceManager.GetString("282fbef5-340c-4b9b-b8ce-7c0f9b01e88a", resourceCulture);
            }
        }
        
        internal static string _283b74d7_e509_49f1_bc16_873a03e51d06 {
            get {
                return ResourceManager.GetString("283b74d7-e509-49f1-bc16-873a03e51d06", resourceCulture);
            }
        }
        
        internal static string _284e9d91_51d2_48ce_8c8c_cbc23c7afb5e {
            get {
                return ResourceManager.GetString("284e9d91-51d2-48ce-8c8c-cbc23c7afb5e", resourceCulture);
            }
        }
        
        internal static string _284fc5ae_6afa_403d_9b38_2bf8d1cbf941 {
            get {
                return ResourceManager.GetString("284fc5ae-6afa-403d-9b38-2bf8d1cbf941", resourceCulture);
            }
        }
        
        internal static string _2851d5fb_1ddc_460d_b17f_56d2afe82370 {
            get {
                return ResourceManager.GetString("2851d5fb-1ddc-460d-b17f-56d2afe82370", resourceCulture);
            }
        }
        
        internal static string _285c1756_77fa_4b73_953e_4de97cbe906c {
            get {
                return ResourceManager.GetString("285c1756-77fa-4b73-953e-4de97cbe906c", resourceCulture);
            }
        }
        
        internal static string _285ca7cd_f3db_42b0_ab71_0b3fb84412cb {
            get {
                return ResourceManager.GetString("285ca7cd-f3db-42b0-ab71-0b3fb84412cb", resourceCulture);
            }
        }
        
        internal static string _285cb505_4cc3_41f3_90b0_cc7307338983 {
            get {
                return ResourceManager.GetString("285cb505-4cc3-41f3-90b0-cc7307338983", resourceCulture);
            }
        }
        
        internal static string _285ed3d6_79be_410b_80bc_d36a8a004322 {
            get {
                return ResourceManager.GetString("285ed3d6-79be-410b-80bc-d36a8a004322", resourceCulture);
            }
        }
        
        internal static string _2860066e_6e1a_4e93_8a6a_e1ded26028bd {
            get {
                return ResourceManager.GetString("2860066e-6e1a-4e93-8a6a-e1ded26028bd", resourceCulture);
            }
        }
        
        internal static string _287e5263_ad4c_42eb_9f04_0c9236ee3b35 {
            get {
                return ResourceManager.GetString("287e5263-ad4c-42eb-9f04-0c9236ee3b35", resourceCulture);
            }
        }
        
        internal static string _289f8e6a_55e6_4648_b42d_bf2bb0784f83 {
            get {
                return ResourceManager.GetString("289f8e6a-55e6-4648-b42d-bf2bb0784f83", resourceCulture);
            }
        }
        
        internal static string _28a04506_27f1_404a_a287_f32a3f35d529 {
            get {
                return ResourceManager.GetString("28a04506-27f1-404a-a287-f32a3f35d529", resourceCulture);
            }
        }
        
        internal static string _28a25a92_bfe7_4809_a5f8_dc71a3533476 {
            get {
                return ResourceManager.GetString("28a25a92-bfe7-4809-a5f8-dc71a3533476", resourceCulture);
            }
        }
        
        internal static string _28a55160_bbe3_4773_b891_e59b12ce14a9 {
            get {
                return ResourceManager.GetString("28a55160-bbe3-4773-b891-e59b12ce14a9", resourceCulture);
            }
        }
        
        internal static string _28a9f52f_39df_4b60_8915_f36e093c40b1 {
            get {
                return ResourceManager.GetString("28a9f52f-39df-4b60-8915-f36e093c40b1", resourceCulture);
            }
        }
        
        internal static string _28accf52_1611_4469_a550_b5aacb063c7f {
            get {
                return ResourceManager.GetString("28accf52-1611-4469-a550-b5aacb063c7f", resourceCulture);
            }
        }
        
        internal static string _28b3be68_2268_486a_97f0_d507b52b993a {
            get {
                return ResourceManager.GetString("28b3be68-2268-486a-97f0-d507b52b993a", resourceCulture);
            }
        }
        
        internal static string _28babc55_0a36_4599_b052_eebb025a319a {
            get {
                return ResourceManager.GetString("28babc55-0a36-4599-b052-eebb025a319a", resourceCulture);
            }
        }
        
        internal static string _28c15841_05f4_4c63_b1f0_2afb3689691c {
            get {
                return ResourceManager.GetString("28c15841-05f4-4c63-b1f0-2afb3689691c", resourceCulture);
            }
        }
        
        internal static string _28c28af0_52e6_4545_bb7f_258fc8d622cc {
            get {
                return ResourceManager.GetString("28c28af0-52e6-4545-bb7f-258fc8d622cc", resourceCulture);
            }
        }
        
        internal static string _28cfdfea_8f84_4cae_b614_4052b3dcd3d3 {
            get {
                return ResourceManager.GetString("28cfdfea-8f84-4cae-b614-4052b3dcd3d3", resourceCulture);
            }
        }
        
        internal static string _28d2441e_8322_4781_9268_f44ddda6fe97 {
            get {
                return ResourceManager.GetString("28d2441e-8322-4781-9268-f44ddda6fe97", resourceCulture);
            }
        }
        
        internal static string _28d3e5be_a0de_4fb7_8424_b6e49e7afba4 {
            get {
                return ResourceManager.GetString("28d3e5be-a0de-4fb7-8424-b6e49e7afba4", resourceCulture);
            }
        }
        
        internal static string _28d4145f_fab4_41c5_8ed2_2f1cf29cfb2c {
            get {
                return ResourceManager.GetString("28d4145f-fab4-41c5-8ed2-2f1cf29cfb2c", resourceCulture);
            }
        }
        
        internal static string _28e3fdc9_8dd0_49eb_99c3_02fc7564716c {
            get {
                return ResourceManager.GetString("28e3fdc9-8dd0-49eb-99c3-02fc7564716c", resourceCulture);
            }
        }
        
        internal static string _28f3f4f3_cdd2_40a6_a2bc_1dfd2d665071 {
            get {
                return ResourceManager.GetString("28f3f4f3-cdd2-40a6-a2bc-1dfd2d665071", resourceCulture);
            }
        }
        
        internal static string _2910670e_fac2_41a2_95e7_70c35ad40a7a {
            get {
                return ResourceManager.GetString("2910670e-fac2-41a2-95e7-70c35ad40a7a", resourceCulture);
            }
        }
        
        internal static string _29199911_96c4_42cc_aa8c_d5f79975cf78 {
            get {
                return ResourceManager.GetString("29199911-96c4-42cc-aa8c-d5f79975cf78", resourceCulture);
            }
        }
        
        internal static string _291c6f8d_b301_4264_a566_8e868dd9e6e4 {
            get {
                return ResourceManager.GetString("291c6f8d-b301-4264-a566-8e868dd9e6e4", resourceCulture);
            }
        }
        
        internal static string _292c9722_9d99_4453_b1d7_e5196ef364e5 {
            get {
                return ResourceManager.GetString("292c9722-9d99-4453-b1d7-e5196ef364e5", resourceCulture);
            }
        }
        
        internal static string _293e1067_d02b_4ec5_82b4_7a86c5a3d24c {
            get {
                return ResourceManager.GetString("293e1067-d02b-4ec5-82b4-7a86c5a3d24c", resourceCulture);
            }
        }
        
        internal static string _29412e2b_373e_4b4a_8ad6_10cad1995e71 {
            get {
                return ResourceManager.GetString("29412e2b-373e-4b4a-8ad6-10cad1995e71", resourceCulture);
            }
        }
        
        internal static string _29486672_696e_4ee4_9c52_a3f80543a224 {
            get {
                return ResourceManager.GetString("29486672-696e-4ee4-9c52-a3f80543a224", resourceCulture);
            }
        }
        
        internal static string _2949bc4d_c753_4f23_90aa_6de6d97f08b5 {
            get {
                return ResourceManager.GetString("2949bc4d-c753-4f23-90aa-6de6d97f08b5", resourceCulture);
            }
        }
        
        internal static string _2954a9d2_9642_4597_9a79_7d9b0f139527 {
            get {
                return ResourceManager.GetString("2954a9d2-9642-4597-9a79-7d9b0f139527", resourceCulture);
            }
        }
        
        internal static string _2964f585_dcb7_4bd3_a663_46ce2e751b13 {
            get {
                return ResourceManager.GetString("2964f585-dcb7-4bd3-a663-46ce2e751b13", resourceCulture);
            }
        }
        
        internal static string _2966a307_088e_41cb_90cd_919e68e3f706 {
            get {
                return ResourceManager.GetString("2966a307-088e-41cb-90cd-919e68e3f706", resourceCulture);
            }
        }
        
        internal static string _29681d82_cb57_4782_b918_db2a195c8c6d {
            get {
                return ResourceManager.GetString("29681d82-cb57-4782-b918-db2a195c8c6d", resourceCulture);
            }
        }
        
        internal static string _296b77a8_9058_402f_8ee3_621ccadd7abb {
            get {
                return ResourceManager.GetString("296b77a8-9058-402f-8ee3-621ccadd7abb", resourceCulture);
            }
        }
        
        internal static string _2989db12_90dc_417a_ae46_45965d2e0b94 {
            get {
                return ResourceManager.GetString("2989db12-90dc-417a-ae46-45965d2e0b94", resourceCulture);
            }
        }
        
        internal static string _29901452_04b6_4ea2_a258_d8c9758b2c46 {
            get {
                return ResourceManager.GetString("29901452-04b6-4ea2-a258-d8c9758b2c46", resourceCulture);
            }
        }
        
        internal static string _2998782e_221f_475c_b304_21a48b20d04b {
            get {
                return ResourceManager.GetString("2998782e-221f-475c-b304-21a48b20d04b", resourceCulture);
            }
        }
        
        internal static string _299f0c9a_2592_4bf2_847f_c95fd71f25a4 {
            get {
                return ResourceManager.GetString("299f0c9a-2592-4bf2-847f-c95fd71f25a4", resourceCulture);
            }
        }
        
        internal static string _29a02b87_3119_45e7_bf4e_e30f3228045e {
            get {
                return ResourceManager.GetString("29a02b87-3119-45e7-bf4e-e30f3228045e", resourceCulture);
            }
        }
        
        internal static string _29ad318b_6ea8_468e_ba65_c10bd9029002 {
            get {
                return ResourceManager.GetString("29ad318b-6ea8-468e-ba65-c10bd9029002", resourceCulture);
            }
        }
        
        internal static string _29b1c909_3c21_4719_a1ed_9f9118e9a94f {
            get {
                return ResourceManager.GetString("29b1c909-3c21-4719-a1ed-9f9118e9a94f", resourceCulture);
            }
        }
        
        internal static string _29bc6a51_33de_40f9_b69a_abcf0c0b1d97 {
            get {
                return ResourceManager.GetString("29bc6a51-33de-40f9-b69a-abcf0c0b1d97", resourceCulture);
            }
        }
        
        internal static string _29bf21af_ef97_4b6e_9880_4531ec046b4d {
            get {
                return ResourceManager.GetString("29bf21af-ef97-4b6e-9880-4531ec046b4d", resourceCulture);
            }
        }
        
        internal static string _29c3f9d7_e21c_4899_be37_2262cb487c61 {
            get {
                return ResourceManager.GetString("29c3f9d7-e21c-4899-be37-2262cb487c61", resourceCulture);
            }
        }
        
        internal static string _29cc7698_9861_4ed4_9ad5_faee884f4a6c {
            get {
                return ResourceManager.GetString("29cc7698-9861-4ed4-9ad5-faee884f4a6c", resourceCulture);
            }
        }
        
        internal static string _29cc9077_cf65_480d_a096_bb5d94201382 {
            get {
                return ResourceManager.GetString("29cc9077-cf65-480d-a096-bb5d94201382", resourceCulture);
            }
        }
        
        internal static string _29d91c78_800f_4940_b0de_faf333e4c972 {
            get {
                return ResourceManager.GetString("29d91c78-800f-4940-b0de-faf333e4c972", resourceCulture);
            }
        }
        
        internal static string _29dbbb42_1c75_482e_ac4b_4e6631a6eebf {
            get {
                return ResourceManager.GetString("29dbbb42-1c75-482e-ac4b-4e6631a6eebf", resourceCulture);
            }
        }
        
        internal static string _29df239e_e054_4a63_81b4_ae321c469e9a {
            get {
                return ResourceManager.GetString("29df239e-e054-4a63-81b4-ae321c469e9a", resourceCulture);
            }
        }
        
        internal static string _29e13ebf_5021_4b00_bf0f_aa017dc8ba37 {
            get {
                return ResourceManager.GetString("29e13ebf-5021-4b00-bf0f-aa017dc8ba37", resourceCulture);
            }
        }
        
        internal static string _29e1ec41_017c_44a1_8509_aaf1a2d35c6b {
            get {
                return ResourceManager.GetString("29e1ec41-017c-44a1-8509-aaf1a2d35c6b", resourceCulture);
            }
        }
        
        internal static string _29f1e8da_2c6b_4079_afb6_a2493e83ffe8 {
            get {
                return ResourceManager.GetString("29f1e8da-2c6b-4079-afb6-a2493e83ffe8", resourceCulture);
            }
        }
        
        internal static string _2a02d55e_c2db_4358_9074_717ef915b8c2 {
            get {
                return ResourceManager.GetString("2a02d55e-c2db-4358-9074-717ef915b8c2", resourceCulture);
            }
        }
        
        internal static string _2a15f95a_a9ad_44b6_83b8_abe3670eb170 {
            get {
                return ResourceManager.GetString("2a15f95a-a9ad-44b6-83b8-abe3670eb170", resourceCulture);
            }
        }
        
        internal static string _2a187d16_4696_414d_a2fc_c58b319bc63d {
            get {
                return ResourceManager.GetString("2a187d16-4696-414d-a2fc-c58b319bc63d", resourceCulture);
            }
        }
        
        internal static string _2a1aee68_fa81_4166_a736_fd99bc904f76 {
            get {
                return ResourceManager.GetString("2a1aee68-fa81-4166-a736-fd99bc904f76", resourceCulture);
            }
        }
        
        internal static string _2a245635_5a82_4d9a_9f3f_69615b884b7c {
            get {
                return ResourceManager.GetString("2a245635-5a82-4d9a-9f3f-69615b884b7c", resourceCulture);
            }
        }
        
        internal static string _2a2f2afd_52ab_4433_834b_37d30ce09beb {
            get {
                return ResourceManager.GetString("2a2f2afd-52ab-4433-834b-37d30ce09beb", resourceCulture);
            }
        }
        
        internal static string _2a2fa430_8b62_4a0b_ac0c_f79a019f515b {
            get {
                return ResourceManager.GetString("2a2fa430-8b62-4a0b-ac0c-f79a019f515b", resourceCulture);
            }
        }
        
        internal static string _2a3164a9_cca0_45ea_8fb4_ea7f2c367a44 {
            get {
                return ResourceManager.GetString("2a3164a9-cca0-45ea-8fb4-ea7f2c367a44", resourceCulture);
            }
        }
        
        internal static string _2a3948ed_53cc_456e_948b_f7c3694fea33 {
            get {
                return ResourceManager.GetString("2a3948ed-53cc-456e-948b-f7c3694fea33", resourceCulture);
            }
        }
        
        internal static string _2a3a2286_6a57_423c_b3e1_b49a28295c38 {
            get {
                return ResourceManager.GetString("2a3a2286-6a57-423c-b3e1-b49a28295c38", resourceCulture);
            }
        }
        
        internal static string _2a3f08e7_03be_40cb_8c12_520871f63b4f {
            get {
                return ResourceManager.GetString("2a3f08e7-03be-40cb-8c12-520871f63b4f", resourceCulture);
            }
        }
        
        internal static string _2a42063c_f71a_4046_8af1_623dd780ad93 {
            get {
                return ResourceManager.GetString("2a42063c-f71a-4046-8af1-623dd780ad93", resourceCulture);
            }
        }
        
        internal static string _2a49113b_a43c_47d2_8f20_997093dfbbf4 {
            get {
                return ResourceManager.GetString("2a49113b-a43c-47d2-8f20-997093dfbbf4", resourceCulture);
            }
        }
        
        internal static string _2a4cbe52_c313_416c_a54b_e6bff9b55dd9 {
            get {
                return ResourceManager.GetString("2a4cbe52-c313-416c-a54b-e6bff9b55dd9", resourceCulture);
            }
        }
        
        internal static string _2a556b90_fa87_45ab_af6e_19c2fa5fc57d {
            get {
                return ResourceManager.GetString("2a556b90-fa87-45ab-af6e-19c2fa5fc57d", resourceCulture);
            }
        }
        
        internal static string _2a5a5f86_0dca_4659_8fc8_19bea39d9670 {
            get {
                return ResourceManager.GetString("2a5a5f86-0dca-4659-8fc8-19bea39d9670", resourceCulture);
            }
        }
        
        internal static string _2a5f3422_39c5_456f_9e25_dcf6861827a7 {
            get {
                return ResourceManager.GetString("2a5f3422-39c5-456f-9e25-dcf6861827a7", resourceCulture);
            }
        }
        
        internal static string _2a604677_8c52_474f_b938_01066a429bdb {
            get {
                return ResourceManager.GetString("2a604677-8c52-474f-b938-01066a429bdb", resourceCulture);
            }
        }
        
        internal static string _2a80bac9_6aae_4f24_ab0c_b28b54e4c663 {
            get {
                return ResourceManager.GetString("2a80bac9-6aae-4f24-ab0c-b28b54e4c663", resourceCulture);
            }
        }
        
        internal static string _2a89e3fa_d09f_495d_a037_ca09d494a51f {
            get {
                return ResourceManager.GetString("2a89e3fa-d09f-495d-a037-ca09d494a51f", resourceCulture);
            }
        }
        
        internal static string _2a8a2627_1409_446b_bfa3_b20570ce1cba {
            get {
                return ResourceManager.GetString("2a8a2627-1409-446b-bfa3-b20570ce1cba", resourceCulture);
            }
        }
        
        internal static string _2a97aa70_ce83_438f_98a7_299bc1775779 {
            get {
                return ResourceManager.GetString("2a97aa70-ce83-438f-98a7-299bc1775779", resourceCulture);
            }
        }
        
        internal static string _2a9b34d8_b539_48ed_be9f_461d2400211e {
            get {
                return ResourceManager.GetString("2a9b34d8-b539-48ed-be9f-461d2400211e", resourceCulture);
            }
        }
        
        internal static string _2aa91a96_7bfb_44ed_a0d4_9083fca1ba17 {
            get {
                return ResourceManager.GetString("2aa91a96-7bfb-44ed-a0d4-9083fca1ba17", resourceCulture);
            }
        }
        
        internal static string _2aad848b_51a5_4b47_b54f_2f06ce28c986 {
            get {
                return ResourceManager.GetString("2aad848b-51a5-4b47-b54f-2f06ce28c986", resourceCulture);
            }
        }
        
        internal static string _2aaf067a_7b3a_4e6e_8009_90d9c1f45943 {
            get {
                return ResourceManager.GetString("2aaf067a-7b3a-4e6e-8009-90d9c1f45943", resourceCulture);
            }
        }
        
        internal static string _2ab638c5_0e42_4629_b9bc_4f3e2cb6a028 {
            get {
                return ResourceManager.GetString("2ab638c5-0e42-4629-b9bc-4f3e2cb6a028", resourceCulture);
            }
        }
        
        internal static string _2abbfd46_950a_4b82_b61b_48e50c315315 {
            get {
                return ResourceManager.GetString("2abbfd46-950a-4b82-b61b-48e50c315315", resourceCulture);
            }
        }
        
        internal static string _2abfb3e5_8208_401e_9058_d5778a18a4f9 {
            get {
                return ResourceManager.GetString("2abfb3e5-8208-401e-9058-d5778a18a4f9", resourceCulture);
            }
        }
        
        internal static string _2ac3e147_8a87_4109_a163_77592f7a126f {
            get {
                return ResourceManager.GetString("2ac3e147-8a87-4109-a163-77592f7a126f", resourceCulture);
            }
        }
        
        internal static string _2ac4fae1_46aa_47d0_9287_fe01e9375854 {
            get {
                return ResourceManager.GetString("2ac4fae1-46aa-47d0-9287-fe01e9375854", resourceCulture);
            }
        }
        
        internal static string _2ac7813a_a081_4619_aebf_1b2f72ff72dc {
            get {
                return ResourceManager.GetString("2ac7813a-a081-4619-aebf-1b2f72ff72dc", resourceCulture);
            }
        }
        
        internal static string _2ac8935f_941d_4d67_9e9f_fcea43f307aa {
            get {
                return ResourceManager.GetString("2ac8935f-941d-4d67-9e9f-fcea43f307aa", resourceCulture);
            }
        }
        
        internal static string _2ac949ed_f972_4550_af8f_ee1e772c01fb {
            get {
                return ResourceManager.GetString("2ac949ed-f972-4550-af8f-ee1e772c01fb", resourceCulture);
            }
        }
        
        internal static string _2acbcbce_1a7c_4661_8f81_04e328ec72b2 {
            get {
                return ResourceManager.GetString("2acbcbce-1a7c-4661-8f81-04e328ec72b2", resourceCulture);
            }
        }
        
        internal static string _2acd9043_3faf_4125_9a59_5c9ceed4a7b0 {
            get {
                return ResourceManager.GetString("2acd9043-3faf-4125-9a59-5c9ceed4a7b0", resourceCulture);
            }
        }
        
        internal static string _2acef4b6_c0af_46ea_85a1_f42385ddf28c {
            get {
                return ResourceManager.GetString("2acef4b6-c0af-46ea-85a1-f42385ddf28c", resourceCulture);
            }
        }
        
        internal static string _2acfd548_2113_497c_973b_d1c1066648dd {
            get {
                return ResourceManager.GetString("2acfd548-2113-497c-973b-d1c1066648dd", resourceCulture);
            }
        }
        
        internal static string _2ad16e5c_6dc6_4e21_98b2_500731d1570b {
            get {
                return ResourceManager.GetString("2ad16e5c-6dc6-4e21-98b2-500731d1570b", resourceCulture);
            }
        }
        
        internal static string _2adc19a9_e4ca_4fb4_80db_351e89514e2b {
            get {
                return ResourceManager.GetString("2adc19a9-e4ca-4fb4-80db-351e89514e2b", resourceCulture);
            }
        }
        
        internal static string _2ae122b4_0fcf_478c_a1a7_46491821becb {
            get {
                return ResourceManager.GetString("2ae122b4-0fcf-478c-a1a7-46491821becb", resourceCulture);
            }
        }
        
        internal static string _2aed448a_486d_45fd_9795_7e6b22a0af1a {
            get {
                return ResourceManager.GetString("2aed448a-486d-45fd-9795-7e6b22a0af1a", resourceCulture);
            }
        }
        
        internal static string _2af20e03_e360_47ff_b2b4_2e193ba47415 {
            get {
                return ResourceManager.GetString("2af20e03-e360-47ff-b2b4-2e193ba47415", resourceCulture);
            }
        }
        
        internal static string _2af4ecbd_b4c6_43d9_a3a2_c17ee34bf628 {
            get {
                return ResourceManager.GetString("2af4ecbd-b4c6-43d9-a3a2-c17ee34bf628", resourceCulture);
            }
        }
        
        internal static string _2af78137_41e1_4e5a_a309_b2e4ebbc76bd {
            get {
                return ResourceManager.GetString("2af78137-41e1-4e5a-a309-b2e4ebbc76bd", resourceCulture);
            }
        }
        
        internal static string _2b0864aa_39cb_4cf1_9b22_06f02c78461d {
            get {
                return ResourceManager.GetString("2b0864aa-39cb-4cf1-9b22-06f02c78461d", resourceCulture);
            }
        }
        
        internal static string _2b0d6c34_f797_4d83_a1db_c6f74f09bbb4 {
            get {
                return ResourceManager.GetString("2b0d6c34-f797-4d83-a1db-c6f74f09bbb4", resourceCulture);
            }
        }
        
        internal static string _2b137d88_2634_4353_bc45_366efba1c486 {
            get {
                return ResourceManager.GetString("2b137d88-2634-4353-bc45-366efba1c486", resourceCulture);
            }
        }
        
        internal static string _2b222992_d1a0_48b4_bfcf_bd3d0aee25a1 {
            get {
                return ResourceManager.GetString("2b222992-d1a0-48b4-bfcf-bd3d0aee25a1", resourceCulture);
            }
        }
        
        internal static string _2b23ed65_f484_4d8e_b315_6ce511801410 {
            get {
                return ResourceManager.GetString("2b23ed65-f484-4d8e-b315-6ce511801410", resourceCulture);
            }
        }
        
        internal static string _2b24f7cf_deb2_41d8_b377_8602f5539a97 {
            get {
                return ResourceManager.GetString("2b24f7cf-deb2-41d8-b377-8602f5539a97", resourceCulture);
            }
        }
        
        internal static string _2b27b1f3_2aee_4b7f_aa8b_5fe0acaf32cc {
            get {
                return ResourceManager.GetString("2b27b1f3-2aee-4b7f-aa8b-5fe0acaf32cc", resourceCulture);
            }
        }
        
        internal static string _2b2beabf_b8de_4806_9835_4fdc6f32f76c {
            get {
                return ResourceManager.GetString("2b2beabf-b8de-4806-9835-4fdc6f32f76c", resourceCulture);
            }
        }
        
        internal static string _2b32db9c_4e1c_442a_9e68_244f9c8b6b2f {
            get {
                return ResourceManager.GetString("2b32db9c-4e1c-442a-9e68-244f9c8b6b2f", resourceCulture);
            }
        }
        
        internal static string _2b36fe1f_90cf_4afa_9664_8dc2668e26f2 {
            get {
                return ResourceManager.GetString("2b36fe1f-90cf-4afa-9664-8dc2668e26f2", resourceCulture);
            }
        }
        
        internal static string _2b3e0fa4_85c4_490e_8100_fd90a18d7f2e {
            get {
                return ResourceManager.GetString("2b3e0fa4-85c4-490e-8100-fd90a18d7f2e", resourceCulture);
            }
        }
        
        internal static string _2b428eb9_aa1b_4fd6_91cc_ace2c755153f {
            get {
                return ResourceManager.GetString("2b428eb9-aa1b-4fd6-91cc-ace2c755153f", resourceCulture);
            }
        }
    }
}
