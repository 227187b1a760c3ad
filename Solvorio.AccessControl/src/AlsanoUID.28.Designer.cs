namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _73c669e5_24e3_4a80_a8be_e167e13c1f72 {
            get {
                return ResourceManager.GetString("73c669e5-24e3-4a80-a8be-e167e13c1f72", resourceCulture);
            }
        }
        
        internal static string _73c7ab67_0449_420f_85a8_163758306bfa {
            get {
                return ResourceManager.GetString("73c7ab67-0449-420f-85a8-163758306bfa", resourceCulture);
            }
        }
        
        internal static string _73cc66cd_313d_4971_bcaf_03c5ea4b1c95 {
            get {
                return ResourceManager.GetString("73cc66cd-313d-4971-bcaf-03c5ea4b1c95", resourceCulture);
            }
        }
        
        internal static string _73cd2134_beda_4c28_a605_ecec5fe7be3b {
            get {
                return ResourceManager.GetString("73cd2134-beda-4c28-a605-ecec5fe7be3b", resourceCulture);
            }
        }
        
        internal static string _73d2ea60_0f67_4db3_a6ba_2dd820e289f3 {
            get {
                return ResourceManager.GetString("73d2ea60-0f67-4db3-a6ba-2dd820e289f3", resourceCulture);
            }
        }
        
        internal static string _73e541fa_4d10_4d33_acc4_a7919e11ee54 {
            get {
                return ResourceManager.GetString("73e541fa-4d10-4d33-acc4-a7919e11ee54", resourceCulture);
            }
        }
        
        internal static string _73e951d8_7a43_4416_bcda_d76d973af198 {
            get {
                return ResourceManager.GetString("73e951d8-7a43-4416-bcda-d76d973af198", resourceCulture);
            }
        }
        
        internal static string _73ec7867_ed14_49bf_bfe2_c2a2b9d4990f {
            get {
                return ResourceManager.GetString("73ec7867-ed14-49bf-bfe2-c2a2b9d4990f", resourceCulture);
            }
        }
        
        internal static string _73f165f4_2eb7_41f9_afc7_a2e31fc7cbe3 {
            get {
                return ResourceManager.GetString("73f165f4-2eb7-41f9-afc7-a2e31fc7cbe3", resourceCulture);
            }
        }
        
        internal static string _73f39eb4_e421_4296_a3eb_e4c6129e93e6 {
            get {
                return ResourceManager.GetString("73f39eb4-e421-4296-a3eb-e4c6129e93e6", resourceCulture);
            }
        }
        
        internal static string _740ed5c2_09fb_45a9_85a0_ba8624bc435b {
            get {
                return ResourceManager.GetString("740ed5c2-09fb-45a9-85a0-ba8624bc435b", resourceCulture);
            }
        }
        
        internal static string _74114bc3_5974_49ae_aa3b_4cfb2252fe6b {
            get {
                return ResourceManager.GetString("74114bc3-5974-49ae-aa3b-4cfb2252fe6b", resourceCulture);
            }
        }
        
        internal static string _74160d37_f832_419f_b47f_2414b27048b7 {
            get {
                return ResourceManager.GetString("74160d37-f832-419f-b47f-2414b27048b7", resourceCulture);
            }
        }
        
        internal static string _74180b0b_067a_4a25_856a_27ede66f002b {
            get {
                return ResourceManager.GetString("74180b0b-067a-4a25-856a-27ede66f002b", resourceCulture);
            }
        }
        
        internal static string _741b5f38_e566_4819_a2fe_61ad3bbab5eb {
            get {
                return ResourceManager.GetString("741b5f38-e566-4819-a2fe-61ad3bbab5eb", resourceCulture);
            }
        }
        
        internal static string _742331af_df39_4735_95c9_71a6357f6645 {
            get {
                return ResourceManager.GetString("742331af-df39-4735-95c9-71a6357f6645", resourceCulture);
            }
        }
        
        internal static string _74308cd3_f71b_4661_8150_7ef7785dc0ff {
            get {
                return ResourceManager.GetString("74308cd3-f71b-4661-8150-7ef7785dc0ff", resourceCulture);
            }
        }
        
        internal static string _743542a9_86f0_4248_81e9_8ca6337a4b67 {
            get {
                return ResourceManager.GetString("743542a9-86f0-4248-81e9-8ca6337a4b67", resourceCulture);
            }
        }
        
        internal static string _7437638b_564d_44e8_8e23_983dd361af93 {
            get {
                return ResourceManager.GetString("7437638b-564d-44e8-8e23-983dd361af93", resourceCulture);
            }
        }
        
        internal static string _7437681b_94a1_4cb0_a746_7a0fa9429e7d {
            get {
                return ResourceManager.GetString("7437681b-94a1-4cb0-a746-7a0fa9429e7d", resourceCulture);
            }
        }
        
        internal static string _743d8136_f8fa_4e20_9611_4dcf9acd784b {
            get {
                return ResourceManager.GetString("743d8136-f8fa-4e20-9611-4dcf9acd784b", resourceCulture);
            }
        }
        
        internal static string _7449a0fb_3626_477c_b410_2cf8720923eb {
            get {
                return ResourceManager.GetString("7449a0fb-3626-477c-b410-2cf8720923eb", resourceCulture);
            }
        }
        
        internal static string _74541ea1_b267_4649_a1c1_fbbedf6d95f3 {
            get {
                return ResourceManager.GetString("74541ea1-b267-4649-a1c1-fbbedf6d95f3", resourceCulture);
            }
        }
        
        internal static string _745c29ab_604a_4e98_aeec_c6e0a2dc6fc1 {
            get {
                return ResourceManager.GetString("745c29ab-604a-4e98-aeec-c6e0a2dc6fc1", resourceCulture);
            }
        }
        
        internal static string _745dcc89_21cc_48d6_82bf_6417122a0750 {
            get {
                return ResourceManager.GetString("745dcc89-21cc-48d6-82bf-6417122a0750", resourceCulture);
            }
        }
        
        internal static string _7477ffba_6bd4_423c_9110_8c30746138f4 {
            get {
                return ResourceManager.GetString("7477ffba-6bd4-423c-9110-8c30746138f4", resourceCulture);
            }
        }
        
        internal static string _747cea91_ad2f_4e1b_8970_90827f8777a8 {
            get {
                return ResourceManager.GetString("747cea91-ad2f-4e1b-8970-90827f8777a8", resourceCulture);
            }
        }
        
        internal static string _748192c0_78ee_4e53_81f6_7b4f9a51454f {
            get {
                return ResourceManager.GetString("748192c0-78ee-4e53-81f6-7b4f9a51454f", resourceCulture);
            }
        }
        
        internal static string _74855250_7b42_416f_9ed4_5960851bbe74 {
            get {
                return ResourceManager.GetString("74855250-7b42-416f-9ed4-5960851bbe74", resourceCulture);
            }
        }
        
        internal static string _74857bf5_8a9a_458f_922d_6865d4cf5a08 {
            get {
                return ResourceManager.GetString("74857bf5-8a9a-458f-922d-6865d4cf5a08", resourceCulture);
            }
        }
        
        internal static string _7493ca12_a37c_422d_b72e_2206c977dad6 {
            get {
                return ResourceManager.GetString("7493ca12-a37c-422d-b72e-2206c977dad6", resourceCulture);
            }
        }
        
        internal static string _7497ab8b_1416_4925_a0e2_923afc6af1a1 {
            get {
                return ResourceManager.GetString("7497ab8b-1416-4925-a0e2-923afc6af1a1", resourceCulture);
            }
        }
        
        internal static string _749b060d_5205_493f_824a_87df3c4eaab4 {
            get {
                return ResourceManager.GetString("749b060d-5205-493f-824a-87df3c4eaab4", resourceCulture);
            }
        }
        
        internal static string _74a1be36_1401_40a6_9a8e_25ee35550c81 {
            get {
                return ResourceManager.GetString("74a1be36-1401-40a6-9a8e-25ee35550c81", resourceCulture);
            }
        }
        
        internal static string _74a80979_179d_455a_b56a_501fe7e0c7f3 {
            get {
                return ResourceManager.GetString("74a80979-179d-455a-b56a-501fe7e0c7f3", resourceCulture);
            }
        }
        
        internal static string _74ad0c02_380c_4df6_8833_ec7c9c1b6980 {
            get {
                return ResourceManager.GetString("74ad0c02-380c-4df6-8833-ec7c9c1b6980", resourceCulture);
            }
        }
        
        internal static string _74b65638_0c60_4cfb_beba_9909fab25a99 {
            get {
                return ResourceManager.GetString("74b65638-0c60-4cfb-beba-9909fab25a99", resourceCulture);
            }
        }
        
        internal static string _74b8fda7_1710_4167_9548_f948e72ccdfb {
            get {
                return ResourceManager.GetString("74b8fda7-1710-4167-9548-f948e72ccdfb", resourceCulture);
            }
        }
        
        internal static string _74bb3c61_a2c5_4416_bea9_798d75f6c6ad {
            get {
                return ResourceManager.GetString("74bb3c61-a2c5-4416-bea9-798d75f6c6ad", resourceCulture);
            }
        }
        
        internal static string _74bbf5a4_b4ff_4199_8cfb_c033a153fc4f {
            get {
                return ResourceManager.GetString("74bbf5a4-b4ff-4199-8cfb-c033a153fc4f", resourceCulture);
            }
        }
        
        internal static string _74bd86a4_75d6_460c_9acb_30c07eff99a8 {
            get {
                return ResourceManager.GetString("74bd86a4-75d6-460c-9acb-30c07eff99a8", resourceCulture);
            }
        }
        
        internal static string _74c5d980_5342_4d75_8668_98cfc653f372 {
            get {
                return ResourceManager.GetString("74c5d980-5342-4d75-8668-98cfc653f372", resourceCulture);
            }
        }
        
        internal static string _74cbf084_453a_4a02_9fb4_f7b0d02edb7c {
            get {
                return ResourceManager.GetString("74cbf084-453a-4a02-9fb4-f7b0d02edb7c", resourceCulture);
            }
        }
        
        internal static string _74d473fa_afbe_44e1_9d00_bbd69d66a519 {
            get {
                return ResourceManager.GetString("74d473fa-afbe-44e1-9d00-bbd69d66a519", resourceCulture);
            }
        }
        
        internal static string _74db2a5b_4ec2_4e5b_8c24_2cf189a385de {
            get {
                return ResourceManager.GetString("74db2a5b-4ec2-4e5b-8c24-2cf189a385de", resourceCulture);
            }
        }
        
        internal static string _74eae611_4064_4ab3_b2ea_7301948104db {
            get {
                return ResourceManager.GetString("74eae611-4064-4ab3-b2ea-7301948104db", resourceCulture);
            }
        }
        
        internal static string _74eb0bab_c591_4fde_96a3_be37c8cd3487 {
            get {
                return ResourceManager.GetString("74eb0bab-c591-4fde-96a3-be37c8cd3487", resourceCulture);
            }
        }
        
        internal static string _74f227cc_61c1_47b6_9c20_cae76cfdcbae {
            get {
                return ResourceManager.GetString("74f227cc-61c1-47b6-9c20-cae76cfdcbae", resourceCulture);
            }
        }
        
        internal static string _74f363d8_c0da_425d_bfb0_0f22a70338c9 {
            get {
                return ResourceManager.GetString("74f363d8-c0da-425d-bfb0-0f22a70338c9", resourceCulture);
            }
        }
        
        internal static string _74f56097_c834_4350_acaa_781c03514293 {
            get {
                return ResourceManager.GetString("74f56097-c834-4350-acaa-781c03514293", resourceCulture);
            }
        }
        
        internal static string _74f8d10a_b808_47e9_b02c_f90581dba204 {
            get {
                return ResourceManager.GetString("74f8d10a-b808-47e9-b02c-f90581dba204", resourceCulture);
            }
        }
        
        internal static string _74f976d4_5eea_4d05_9f48_c91fc541afa1 {
            get {
                return ResourceManager.GetString("74f976d4-5eea-4d05-9f48-c91fc541afa1", resourceCulture);
            }
        }
        
        internal static string _74fef27d_bed1_42d6_8ff2_b8dd3a9d1b3f {
            get {
                return ResourceManager.GetString("74fef27d-bed1-42d6-8ff2-b8dd3a9d1b3f", resourceCulture);
            }
        }
        
        internal static string _75009daa_9789_4ccc_9498_80ccfc1d71e6 {
            get {
                return ResourceManager.GetString("75009daa-9789-4ccc-9498-80ccfc1d71e6", resourceCulture);
            }
        }
        
        internal static string _7500d003_6443_4018_9de2_b0cd19ea508d {
            get {
                return ResourceManager.GetString("7500d003-6443-4018-9de2-b0cd19ea508d", resourceCulture);
            }
        }
        
        internal static string _7503c56d_2adc_4751_8952_b603e6aa5e49 {
            get {
                return ResourceManager.GetString("7503c56d-2adc-4751-8952-b603e6aa5e49", resourceCulture);
            }
        }
        
        internal static string _750bfe4a_64ef_4550_90ba_c1e9118e048a {
            get {
                return ResourceManager.GetString("750bfe4a-64ef-4550-90ba-c1e9118e048a", resourceCulture);
            }
        }
        
        internal static string _751b9ea6_5996_4e5d_91e1_c010c976b42d {
            get {
                return ResourceManager.GetString("751b9ea6-5996-4e5d-91e1-c010c976b42d", resourceCulture);
            }
        }
        
        internal static string _751d66f6_c67f_4c2a_a965_9ee4054db811 {
            get {
                return ResourceManager.GetString("751d66f6-c67f-4c2a-a965-9ee4054db811", resourceCulture);
            }
        }
        
        internal static string _75241d36_b082_4feb_9c80_5affc197daa2 {
            get {
                return ResourceManager.GetString("75241d36-b082-4feb-9c80-5affc197daa2", resourceCulture);
            }
        }
        
        internal static string _75336576_8dfe_46c9_ae68_ecee8f64aae5 {
            get {
                return ResourceManager.GetString("75336576-8dfe-46c9-ae68-ecee8f64aae5", resourceCulture);
            }
        }
        
        internal static string _7536695a_7c02_456b_a484_4eefa181ffe6 {
            get {
                return ResourceManager.GetString("7536695a-7c02-456b-a484-4eefa181ffe6", resourceCulture);
            }
        }
        
        internal static string _7537e2b0_2959_47fc_95e4_17228217463d {
            get {
                return ResourceManager.GetString("7537e2b0-2959-47fc-95e4-17228217463d", resourceCulture);
            }
        }
        
        internal static string _75411b7b_61a3_4e02_8813_879739b5abcb {
            get {
                return ResourceManager.GetString("75411b7b-61a3-4e02-8813-879739b5abcb", resourceCulture);
            }
        }
        
        internal static string _754af354_4b63_48f4_ab8b_31c8799b5579 {
            get {
                return ResourceManager.GetString("754af354-4b63-48f4-ab8b-31c8799b5579", resourceCulture);
            }
        }
        
        internal static string _754bb324_2c1d_4ff0_96a4_ebb30a0932e2 {
            get {
                return ResourceManager.GetString("754bb324-2c1d-4ff0-96a4-ebb30a0932e2", resourceCulture);
            }
        }
        
        internal static string _755972ed_1c9e_4a72_8c2c_324425d2087c {
            get {
                return ResourceManager.GetString("755972ed-1c9e-4a72-8c2c-324425d2087c", resourceCulture);
            }
        }
        
        internal static string _756c93bd_1f83_4929_ac15_01dd7740d8da {
            get {
                return ResourceManager.GetString("756c93bd-1f83-4929-ac15-01dd7740d8da", resourceCulture);
            }
        }
        
        internal static string _756f75ee_3ab6_4dda_a2db_a2672c8cabf4 {
            get {
                return ResourceManager.GetString("756f75ee-3ab6-4dda-a2db-a2672c8cabf4", resourceCulture);
            }
        }
        
        internal static string _75804298_c5b4_4901_91ee_db83e419e658 {
            get {
                return ResourceManager.GetString("75804298-c5b4-4901-91ee-db83e419e658", resourceCulture);
            }
        }
        
        internal static string _75859363_dc96_458a_a3f8_aa1b4d6af1b6 {
            get {
                return ResourceManager.GetString("75859363-dc96-458a-a3f8-aa1b4d6af1b6", resourceCulture);
            }
        }
        
        internal static string _758ba585_da6d_4cc3_9815_be715c307b6f {
            get {
                return ResourceManager.GetString("758ba585-da6d-4cc3-9815-be715c307b6f", resourceCulture);
            }
        }
        
        internal static string _75905b0b_fa17_473e_a04d_cbf890e563f6 {
            get {
                return ResourceManager.GetString("75905b0b-fa17-473e-a04d-cbf890e563f6", resourceCulture);
            }
        }
        
        internal static string _7596242e_b75f_4622_9d73_8bd995b57e26 {
            get {
                return ResourceManager.GetString("7596242e-b75f-4622-9d73-8bd995b57e26", resourceCulture);
            }
        }
        
        internal static string _759c1461_73ce_43da_a274_d86e26a16eab {
            get {
                return ResourceManager.GetString("759c1461-73ce-43da-a274-d86e26a16eab", resourceCulture);
            }
        }
        
        internal static string _75ad03a9_aba1_49fc_8075_c2a5a064e91c {
            get {
                return ResourceManager.GetString("75ad03a9-aba1-49fc-8075-c2a5a064e91c", resourceCulture);
            }
        }
        
        internal static string _75b0f55f_5fbe_4da5_be71_87932fe5073d {
            get {
                return ResourceManager.GetString("75b0f55f-5fbe-4da5-be71-87932fe5073d", resourceCulture);
            }
        }
        
        internal static string _75b4b2f5_91cf_4095_9208_b8fc8269aca2 {
            get {
                return ResourceManager.GetString("75b4b2f5-91cf-4095-9208-b8fc8269aca2", resourceCulture);
            }
        }
        
        internal static string _75bc5cc0_ac5c_452f_b10b_d9fed39c0aee {
            get {
                return ResourceManager.GetString("75bc5cc0-ac5c-452f-b10b-d9fed39c0aee", resourceCulture);
            }
        }
        
        internal static string _75c10e64_76f3_4037_b272_9ac2a7739178 {
            get {
                return ResourceManager.GetString("75c10e64-76f3-4037-b272-9ac2a7739178", resourceCulture);
            }
        }
        
        internal static string _75c56645_4051_4375_950a_4a6bf516ed03 {
            get {
                return ResourceManager.GetString("75c56645-4051-4375-950a-4a6bf516ed03", resourceCulture);
            }
        }
        
        internal static string _75c943ca_7ff3_46e3_a9fc_9b5379d50e1b {
            get {
                return ResourceManager.GetString("75c943ca-7ff3-46e3-a9fc-9b5379d50e1b", resourceCulture);
            }
        }
        
        internal static string _75cae589_ef42_4cd2_b7db_8c68af80a03c {
            get {
                return ResourceManager.GetString("75cae589-ef42-4cd2-b7db-8c68af80a03c", resourceCulture);
            }
        }
        
        internal static string _75cdd2d4_6620_4c60_a0bb_14ce857b7498 {
            get {
                return ResourceManager.GetString("75cdd2d4-6620-4c60-a0bb-14ce857b7498", resourceCulture);
            }
        }
        
        internal static string _75cf1e3e_2818_4802_8652_d7e03fb1f8f4 {
            get {
                return ResourceManager.GetString("75cf1e3e-2818-4802-8652-d7e03fb1f8f4", resourceCulture);
            }
        }
        
        internal static string _75d098ec_5003_43cd_b3ad_eb1276f15718 {
            get {
                return ResourceManager.GetString("75d098ec-5003-43cd-b3ad-eb1276f15718", resourceCulture);
            }
        }
        
        internal static string _75d26ff8_22ac_401b_af9f_824f482eda94 {
            get {
                return ResourceManager.GetString("75d26ff8-22ac-401b-af9f-824f482eda94", resourceCulture);
            }
        }
        
        internal static string _75d4055d_afcb_4e3d_9166_8411234e9523 {
            get {
                return ResourceManager.GetString("75d4055d-afcb-4e3d-9166-8411234e9523", resourceCulture);
            }
        }
        
        internal static string _75d94a1f_498d_4d4b_a31a_1d2f7f926879 {
            get {
                return ResourceManager.GetString("75d94a1f-498d-4d4b-a31a-1d2f7f926879", resourceCulture);
            }
        }
        
        internal static string _75dc6738_1a48_4a19_ad4e_bcdef6aafff5 {
            get {
                return ResourceManager.GetString("75dc6738-1a48-4a19-ad4e-bcdef6aafff5", resourceCulture);
            }
        }
        
        internal static string _75dc6a72_6032_4190_8f97_31c91f503d45 {
            get {
                return ResourceManager.GetString("75dc6a72-6032-4190-8f97-31c91f503d45", resourceCulture);
            }
        }
        
        internal static string _75dce617_e596_46c0_91be_dde056d132df {
            get {
                return ResourceManager.GetString("75dce617-e596-46c0-91be-dde056d132df", resourceCulture);
            }
        }
        
        internal static string _75ef6485_fccb_4578_8b07_a15c8ce9140e {
            get {
                return ResourceManager.GetString("75ef6485-fccb-4578-8b07-a15c8ce9140e", resourceCulture);
            }
        }
        
        internal static string _75f37889_d251_4181_aa16_1ce431f757fa {
            get {
                return ResourceManager.GetString("75f37889-d251-4181-aa16-1ce431f757fa", resourceCulture);
            }
        }
        
        internal static string _75f4d0a1_c7e6_4be9_8365_e4b5bdbf2800 {
            get {
                return ResourceManager.GetString("75f4d0a1-c7e6-4be9-8365-e4b5bdbf2800", resourceCulture);
            }
        }
        
        internal static string _760acfce_d62b_47e2_87ce_4c7f779e2cbf {
            get {
                return ResourceManager.GetString("760acfce-d62b-47e2-87ce-4c7f779e2cbf", resourceCulture);
            }
        }
        
        internal static string _76135afa_a684_4af8_a546_c9c0e284dc54 {
            get {
                return ResourceManager.GetString("76135afa-a684-4af8-a546-c9c0e284dc54", resourceCulture);
            }
        }
        
        internal static string _76150b3e_8678_4f94_98cb_feace5429db1 {
            get {
                return ResourceManager.GetString("76150b3e-8678-4f94-98cb-feace5429db1", resourceCulture);
            }
        }
        
        internal static string _7621dce1_e8d4_4873_b720_f34c0ecfa912 {
            get {
                return ResourceManager.GetString("7621dce1-e8d4-4873-b720-f34c0ecfa912", resourceCulture);
            }
        }
        
        internal static string _76230512_1678_456a_83ec_9574a8273db0 {
            get {
                return ResourceManager.GetString("76230512-1678-456a-83ec-9574a8273db0", resourceCulture);
            }
        }
        
        internal static string _762f568f_b61d_434e_8354_040164287972 {
            get {
                return ResourceManager.GetString("762f568f-b61d-434e-8354-040164287972", resourceCulture);
            }
        }
        
        internal static string _76307d3e_f642_44d6_bb5e_732467b52377 {
            get {
                return ResourceManager.GetString("76307d3e-f642-44d6-bb5e-732467b52377", resourceCulture);
            }
        }
        
        internal static string _763c5e90_d066_4152_85bd_5722c50bba5b {
            get {
                return ResourceManager.GetString("763c5e90-d066-4152-85bd-5722c50bba5b", resourceCulture);
            }
        }
        
        internal static string _763f0917_df50_4eae_8e6e_f35d39fa55eb {
            get {
                return ResourceManager.GetString("763f0917-df50-4eae-8e6e-f35d39fa55eb", resourceCulture);
            }
        }
        
        internal static string _76430c69_7ebb_40ea_825f_82f5f501b4f9 {
            get {
                return ResourceManager.GetString("76430c69-7ebb-40ea-825f-82f5f501b4f9", resourceCulture);
            }
        }
        
        internal static string _7647b406_e79f_4d9f_8a2a_71c997856c5c {
            get {
                return ResourceManager.GetString("7647b406-e79f-4d9f-8a2a-71c997856c5c", resourceCulture);
            }
        }
        
        internal static string _764a4b06_e6e7_4558_97e9_38fa7329a54e {
            get {
                return ResourceManager.GetString("764a4b06-e6e7-4558-97e9-38fa7329a54e", resourceCulture);
            }
        }
        
        internal static string _76558586_58b3_449e_ba91_412e58b84e91 {
            get {
                return ResourceManager.GetString("76558586-58b3-449e-ba91-412e58b84e91", resourceCulture);
            }
        }
        
        internal static string _76580aa8_b468_4033_b68f_077a6648b91f {
            get {
                return ResourceManager.GetString("76580aa8-b468-4033-b68f-077a6648b91f", resourceCulture);
            }
        }
        
        internal static string _7666051c_ba82_4997_b2e3_124061e30014 {
            get {
                return ResourceManager.GetString("7666051c-ba82-4997-b2e3-124061e30014", resourceCulture);
            }
        }
        
        internal static string _76676054_340f_4c61_9a9e_63e95855a9a8 {
            get {
                return ResourceManager.GetString("76676054-340f-4c61-9a9e-63e95855a9a8", resourceCulture);
            }
        }
        
        internal static string _766d3d3b_9db2_4332_818d_d6e8f8e7bec7 {
            get {
                return ResourceManager.GetString("766d3d3b-9db2-4332-818d-d6e8f8e7bec7", resourceCulture);
            }
        }
        
        internal static string _766dccce_3f20_466e_9dd3_62b86dc6c5c2 {
            get {
                return ResourceManager.GetString("766dccce-3f20-466e-9dd3-62b86dc6c5c2", resourceCulture);
            }
        }
        
        internal static string _7670dace_a257_4933_bea1_9aed6bfe7a33 {
            get {
                return ResourceManager.GetString("7670dace-a257-4933-bea1-9aed6bfe7a33", resourceCulture);
            }
        }
        
        internal static string _76743a37_a774_48fa_b712_8765bca8e059 {
            get {
                return ResourceManager.GetString("76743a37-a774-48fa-b712-8765bca8e059", resourceCulture);
            }
        }
        
        internal static string _7675d2a3_d8a7_4b1e_ad1f_31457182278e {
            get {
                return ResourceManager.GetString("7675d2a3-d8a7-4b1e-ad1f-31457182278e", resourceCulture);
            }
        }
        
        internal static string _76785209_9e66_4f6f_b120_331b905c087f {
            get {
                return ResourceManager.GetString("76785209-9e66-4f6f-b120-331b905c087f", resourceCulture);
            }
        }
        
        internal static string _768f323f_ad9f_4464_b3e2_cc352138a109 {
            get {
                return ResourceManager.GetString("768f323f-ad9f-4464-b3e2-cc352138a109", resourceCulture);
            }
        }
        
        internal static string _769345e3_c73a_4800_bba6_07c69f9fab27 {
            get {
                return ResourceManager.GetString("769345e3-c73a-4800-bba6-07c69f9fab27", resourceCulture);
            }
        }
        
        internal static string _7693d6d6_1832_40de_995a_efda59ce7575 {
            get {
                return ResourceManager.GetString("7693d6d6-1832-40de-995a-efda59ce7575", resourceCulture);
            }
        }
        
        internal static string _7698ea9c_69f9_46ec_b508_ab4edbf76ac4 {
            get {
                return ResourceManager.GetString("7698ea9c-69f9-46ec-b508-ab4edbf76ac4", resourceCulture);
            }
        }
        
        internal static string _769ba0e1_c0ee_4a71_a293_ab72830bd9dd {
            get {
                return ResourceManager.GetString("769ba0e1-c0ee-4a71-a293-ab72830bd9dd", resourceCulture);
            }
        }
        
        internal static string _76b61a22_e88e_4072_810c_5634827d7d85 {
            get {
                return ResourceManager.GetString("76b61a22-e88e-4072-810c-5634827d7d85", resourceCulture);
            }
        }
        
        internal static string _76b6e2be_76d3_4ebc_b317_cd6b8f27ee35 {
            get {
                return ResourceManager.GetString("76b6e2be-76d3-4ebc-b317-cd6b8f27ee35", resourceCulture);
            }
        }
        
        internal static string _76b75b86_f103_45ca_ba32_ab26bd8f85f1 {
            get {
                return ResourceManager.GetString("76b75b86-f103-45ca-ba32-ab26bd8f85f1", resourceCulture);
            }
        }
        
        internal static string _76b8bebe_daad_44be_995e_b0d22e1ba6b6 {
            get {
                return ResourceManager.GetString("76b8bebe-daad-44be-995e-b0d22e1ba6b6", resourceCulture);
            }
        }
        
        internal static string _76ba64b4_1339_4205_b99e_1d59521f05aa {
            get {
                return ResourceManager.GetString("76ba64b4-1339-4205-b99e-1d59521f05aa", resourceCulture);
            }
        }
        
        internal static string _76ba824b_537b_490a_880f_28f1c247a1af {
            get {
                return ResourceManager.GetString("76ba824b-537b-490a-880f-28f1c247a1af", resourceCulture);
            }
        }
        
        internal static string _76babb05_6d4f_4098_8fa2_aade40119189 {
            get {
                return ResourceManager.GetString("76babb05-6d4f-4098-8fa2-aade40119189", resourceCulture);
            }
        }
        
        internal static string _76cd185d_2260_4db0_8ba6_ffc6734a9bb2 {
            get {
                return ResourceManager.GetString("76cd185d-2260-4db0-8ba6-ffc6734a9bb2", resourceCulture);
            }
        }
        
        internal static string _76cf7e52_02f8_4fc6_b31f_ede881ff244e {
            get {
                return ResourceManager.GetString("76cf7e52-02f8-4fc6-b31f-ede881ff244e", resourceCulture);
            }
        }
        
        internal static string _76d6d579_d408_4342_a12a_2d18cdfadfb1 {
            get {
                return ResourceManager.GetString("76d6d579-d408-4342-a12a-2d18cdfadfb1", resourceCulture);
            }
        }
        
        internal static string _76d95816_1245_4d9d_88e0_111b068892f1 {
            get {
                return ResourceManager.GetString("76d95816-1245-4d9d-88e0-111b068892f1", resourceCulture);
            }
        }
        
        internal static string _76da6768_cd69_4344_b263_53bbbe9f0dae {
            get {
                return ResourceManager.GetString("76da6768-cd69-4344-b263-53bbbe9f0dae", resourceCulture);
            }
        }
        
        internal static string _76dd02f3_a43b_40fa_9eda_b986c2c71a1c {
            get {
                return ResourceManager.GetString("76dd02f3-a43b-40fa-9eda-b986c2c71a1c", resourceCulture);
            }
        }
        
        internal static string _76ddfb97_8b12_4df6_b0a5_c9978ea6da7c {
            get {
                return ResourceManager.GetString("76ddfb97-8b12-4df6-b0a5-c9978ea6da7c", resourceCulture);
            }
        }
        
        internal static string _76e75d5e_d63c_4d01_81d4_908d81c6d2bd {
            get {
                return ResourceManager.GetString("76e75d5e-d63c-4d01-81d4-908d81c6d2bd", resourceCulture);
            }
        }
        
        internal static string _76ec6f26_503a_41e8_b7ec_1892971a1ce0 {
            get {
                return ResourceManager.GetString("76ec6f26-503a-41e8-b7ec-1892971a1ce0", resourceCulture);
            }
        }
        
        internal static string _76f1df20_d78a_4615_9196_b1a5e8d67c24 {
            get {
                return ResourceManager.GetString("76f1df20-d78a-4615-9196-b1a5e8d67c24", resourceCulture);
            }
        }
        
        internal static string _7700911e_828b_43f0_bffe_481631124c80 {
            get {
                return ResourceManager.GetString("7700911e-828b-43f0-bffe-481631124c80", resourceCulture);
            }
        }
        
        internal static string _77028e5a_01a7_4911_b182_98f9d8bacb5e {
            get {
                return ResourceManager.GetString("77028e5a-01a7-4911-b182-98f9d8bacb5e", resourceCulture);
            }
        }
        
        internal static string _770420d8_ff58_46df_b3da_95d5fde929b0 {
            get {
                return ResourceManager.GetString("770420d8-ff58-46df-b3da-95d5fde929b0", resourceCulture);
            }
        }
        
        internal static string _770b3400_9d0c_482f_ae28_fc82a616308d {
            get {
                return ResourceManager.GetString("770b3400-9d0c-482f-ae28-fc82a616308d", resourceCulture);
            }
        }
        
        internal static string _770dc244_1f62_4866_88a2_ad18f45f74bf {
            get {
                return ResourceManager.GetString("770dc244-1f62-4866-88a2-ad18f45f74bf", resourceCulture);
            }
        }
    }
}
