namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string e31383cf_91b9_417b_8ee4_9c2df176d480 {
            get {
                return ResourceManager.GetString("e31383cf-91b9-417b-8ee4-9c2df176d480", resourceCulture);
            }
        }
        
        internal static string e31aa301_ca1b_465b_8f77_53aa9f5f4acb {
            get {
                return ResourceManager.GetString("e31aa301-ca1b-465b-8f77-53aa9f5f4acb", resourceCulture);
            }
        }
        
        internal static string e31f8174_ae20_4dbf_8cd9_bc8203360138 {
            get {
                return ResourceManager.GetString("e31f8174-ae20-4dbf-8cd9-bc8203360138", resourceCulture);
            }
        }
        
        internal static string e325bd00_54d0_4b4d_a2a9_d7a8aed04c66 {
            get {
                return ResourceManager.GetString("e325bd00-54d0-4b4d-a2a9-d7a8aed04c66", resourceCulture);
            }
        }
        
        internal static string e330085f_d1c6_44bc_8dfd_8bef236a86a8 {
            get {
                return ResourceManager.GetString("e330085f-d1c6-44bc-8dfd-8bef236a86a8", resourceCulture);
            }
        }
        
        internal static string e3375879_46c1_480c_9421_697970f604e7 {
            get {
                return ResourceManager.GetString("e3375879-46c1-480c-9421-697970f604e7", resourceCulture);
            }
        }
        
        internal static string e33d6889_6fec_494b_8807_36c613c1bc4d {
            get {
                return ResourceManager.GetString("e33d6889-6fec-494b-8807-36c613c1bc4d", resourceCulture);
            }
        }
        
        internal static string e34a1b87_5bfa_4f12_97a5_58dce1d9b9c5 {
            get {
                return ResourceManager.GetString("e34a1b87-5bfa-4f12-97a5-58dce1d9b9c5", resourceCulture);
            }
        }
        
        internal static string e350d004_f580_4141_933c_bd9d519b6d9b {
            get {
                return ResourceManager.GetString("e350d004-f580-4141-933c-bd9d519b6d9b", resourceCulture);
            }
        }
        
        internal static string e3570ab0_53dd_425f_af9a_d0ad087ee6aa {
            get {
                return ResourceManager.GetString("e3570ab0-53dd-425f-af9a-d0ad087ee6aa", resourceCulture);
            }
        }
        
        internal static string e35a7e8e_7bcd_4bf4_a55a_6e47c6c32535 {
            get {
                return ResourceManager.GetString("e35a7e8e-7bcd-4bf4-a55a-6e47c6c32535", resourceCulture);
            }
        }
        
        internal static string e3702e6d_abc7_4c54_899a_7d6bcd821bd8 {
            get {
                return ResourceManager.GetString("e3702e6d-abc7-4c54-899a-7d6bcd821bd8", resourceCulture);
            }
        }
        
        internal static string e375661c_a283_49e1_ad7c_9da6499dcff1 {
            get {
                return ResourceManager.GetString("e375661c-a283-49e1-ad7c-9da6499dcff1", resourceCulture);
            }
        }
        
        internal static string e37dbb41_d8cf_4c4a_a569_f52d6efa3264 {
            get {
                return ResourceManager.GetString("e37dbb41-d8cf-4c4a-a569-f52d6efa3264", resourceCulture);
            }
        }
        
        internal static string e3882c24_820e_4844_af21_6a73b7056cd9 {
            get {
                return ResourceManager.GetString("e3882c24-820e-4844-af21-6a73b7056cd9", resourceCulture);
            }
        }
        
        internal static string e38b553f_ddc2_4a97_85fa_d4d7df8e317b {
            get {
                return ResourceManager.GetString("e38b553f-ddc2-4a97-85fa-d4d7df8e317b", resourceCulture);
            }
        }
        
        internal static string e38e2682_cb02_4195_b109_a179f14069e3 {
            get {
                return ResourceManager.GetString("e38e2682-cb02-4195-b109-a179f14069e3", resourceCulture);
            }
        }
        
        internal static string e394954f_4aee_4b73_bb36_fe622984475f {
            get {
                return ResourceManager.GetString("e394954f-4aee-4b73-bb36-fe622984475f", resourceCulture);
            }
        }
        
        internal static string e398c3bf_98e6_4489_a7d1_169e502610e2 {
            get {
                return ResourceManager.GetString("e398c3bf-98e6-4489-a7d1-169e502610e2", resourceCulture);
            }
        }
        
        internal static string e3a23184_217b_4ef6_bd6e_5be8048f3028 {
            get {
                return ResourceManager.GetString("e3a23184-217b-4ef6-bd6e-5be8048f3028", resourceCulture);
            }
        }
        
        internal static string e3a7f2e5_094c_45d6_b0d4_1935dc4a1c43 {
            get {
                return ResourceManager.GetString("e3a7f2e5-094c-45d6-b0d4-1935dc4a1c43", resourceCulture);
            }
        }
        
        internal static string e3a9a8fc_98b5_430a_b3d2_f049b12ebdb4 {
            get {
                return ResourceManager.GetString("e3a9a8fc-98b5-430a-b3d2-f049b12ebdb4", resourceCulture);
            }
        }
        
        internal static string e3a9f973_57b6_4427_b29d_12bc2cfd8355 {
            get {
                return ResourceManager.GetString("e3a9f973-57b6-4427-b29d-12bc2cfd8355", resourceCulture);
            }
        }
        
        internal static string e3b30643_919b_4ba9_9d76_e4745bded76d {
            get {
                return ResourceManager.GetString("e3b30643-919b-4ba9-9d76-e4745bded76d", resourceCulture);
            }
        }
        
        internal static string e3b7a8e6_b762_4f4d_bfd1_804a10b134d5 {
            get {
                return ResourceManager.GetString("e3b7a8e6-b762-4f4d-bfd1-804a10b134d5", resourceCulture);
            }
        }
        
        internal static string e3bb6637_b675_4078_9efe_c26b92aa82c8 {
            get {
                return ResourceManager.GetString("e3bb6637-b675-4078-9efe-c26b92aa82c8", resourceCulture);
            }
        }
        
        internal static string e3c4cf18_e3df_46a6_9115_8625d2d6a298 {
            get {
                return ResourceManager.GetString("e3c4cf18-e3df-46a6-9115-8625d2d6a298", resourceCulture);
            }
        }
        
        internal static string e3c57f7b_1631_4f0a_8d35_35f2f2d18ee2 {
            get {
                return ResourceManager.GetString("e3c57f7b-1631-4f0a-8d35-35f2f2d18ee2", resourceCulture);
            }
        }
        
        internal static string e3c80377_306c_4ecb_9782_af2aed178340 {
            get {
                return ResourceManager.GetString("e3c80377-306c-4ecb-9782-af2aed178340", resourceCulture);
            }
        }
        
        internal static string e3e06012_ccd7_4fed_8c5f_1526fb800f96 {
            get {
                return ResourceManager.GetString("e3e06012-ccd7-4fed-8c5f-1526fb800f96", resourceCulture);
            }
        }
        
        internal static string e3e79806_0f68_4d75_9346_61284bb68ac8 {
            get {
                return ResourceManager.GetString("e3e79806-0f68-4d75-9346-61284bb68ac8", resourceCulture);
            }
        }
        
        internal static string e3f18b16_e2fd_416f_9733_8ceff3ddb94a {
            get {
                return ResourceManager.GetString("e3f18b16-e2fd-416f-9733-8ceff3ddb94a", resourceCulture);
            }
        }
        
        internal static string e3fa5b1e_0e74_4da8_b70d_1a57a7e44851 {
            get {
                return ResourceManager.GetString("e3fa5b1e-0e74-4da8-b70d-1a57a7e44851", resourceCulture);
            }
        }
        
        internal static string e3fc1617_b1cb_4122_9cc7_4ed92804519d {
            get {
                return ResourceManager.GetString("e3fc1617-b1cb-4122-9cc7-4ed92804519d", resourceCulture);
            }
        }
        
        internal static string e3fe2c9a_2cd0_403e_a060_7da7549b0629 {
            get {
                return ResourceManager.GetString("e3fe2c9a-2cd0-403e-a060-7da7549b0629", resourceCulture);
            }
        }
        
        internal static string e3ffea72_1ed4_4291_ac07_9a959752947e {
            get {
                return ResourceManager.GetString("e3ffea72-1ed4-4291-ac07-9a959752947e", resourceCulture);
            }
        }
        
        internal static string e406e94e_8336_4e4f_b9c6_1cf0674d9c50 {
            get {
                return ResourceManager.GetString("e406e94e-8336-4e4f-b9c6-1cf0674d9c50", resourceCulture);
            }
        }
        
        internal static string e415d139_3485_4c03_9236_7a431283f676 {
            get {
                return ResourceManager.GetString("e415d139-3485-4c03-9236-7a431283f676", resourceCulture);
            }
        }
        
        internal static string e415d439_11f7_471b_9a44_c80ffbb55c48 {
            get {
                return ResourceManager.GetString("e415d439-11f7-471b-9a44-c80ffbb55c48", resourceCulture);
            }
        }
        
        internal static string e4195403_791d_4fdb_a58b_42ce7ba3f719 {
            get {
                return ResourceManager.GetString("e4195403-791d-4fdb-a58b-42ce7ba3f719", resourceCulture);
            }
        }
        
        internal static string e41e75da_9fbc_4e25_becb_bd5d2316a16d {
            get {
                return ResourceManager.GetString("e41e75da-9fbc-4e25-becb-bd5d2316a16d", resourceCulture);
            }
        }
        
        internal static string e4285ad8_4e02_4693_8e79_ffb48c4c361c {
            get {
                return ResourceManager.GetString("e4285ad8-4e02-4693-8e79-ffb48c4c361c", resourceCulture);
            }
        }
        
        internal static string e4287552_f8f2_452a_8be6_2b126b551127 {
            get {
                return ResourceManager.GetString("e4287552-f8f2-452a-8be6-2b126b551127", resourceCulture);
            }
        }
        
        internal static string e428c85b_7e61_4fdd_80fc_ffd2872ea059 {
            get {
                return ResourceManager.GetString("e428c85b-7e61-4fdd-80fc-ffd2872ea059", resourceCulture);
            }
        }
        
        internal static string e42be74e_d6df_49e5_988e_b9464e23687a {
            get {
                return ResourceManager.GetString("e42be74e-d6df-49e5-988e-b9464e23687a", resourceCulture);
            }
        }
        
        internal static string e42e39cf_c0c5_46b5_8cfc_fda4bb5c8901 {
            get {
                return ResourceManager.GetString("e42e39cf-c0c5-46b5-8cfc-fda4bb5c8901", resourceCulture);
            }
        }
        
        internal static string e43ba897_2568_4992_8312_6413a14a9c9a {
            get {
                return ResourceManager.GetString("e43ba897-2568-4992-8312-6413a14a9c9a", resourceCulture);
            }
        }
        
        internal static string e4489893_09d2_4486_953b_e9d6d846933a {
            get {
                return ResourceManager.GetString("e4489893-09d2-4486-953b-e9d6d846933a", resourceCulture);
            }
        }
        
        internal static string e44a5d03_061a_4f0a_bc34_482d2ef584e4 {
            get {
                return ResourceManager.GetString("e44a5d03-061a-4f0a-bc34-482d2ef584e4", resourceCulture);
            }
        }
        
        internal static string e44df17b_3c28_4224_8a8b_d3f774b557ad {
            get {
                return ResourceManager.GetString("e44df17b-3c28-4224-8a8b-d3f774b557ad", resourceCulture);
            }
        }
        
        internal static string e4547809_d986_4761_8185_9bc286e9d752 {
            get {
                return ResourceManager.GetString("e4547809-d986-4761-8185-9bc286e9d752", resourceCulture);
            }
        }
        
        internal static string e456da71_df72_4d61_b1d8_3420675421c0 {
            get {
                return ResourceManager.GetString("e456da71-df72-4d61-b1d8-3420675421c0", resourceCulture);
            }
        }
        
        internal static string e45ab27f_9778_40e7_940c_bd083d82e360 {
            get {
                return ResourceManager.GetString("e45ab27f-9778-40e7-940c-bd083d82e360", resourceCulture);
            }
        }
        
        internal static string e45cd589_07a4_4180_882f_c223aff34a3a {
            get {
                return ResourceManager.GetString("e45cd589-07a4-4180-882f-c223aff34a3a", resourceCulture);
            }
        }
        
        internal static string e4631db6_2b33_4eaa_ab61_fabc5d5caae8 {
            get {
                return ResourceManager.GetString("e4631db6-2b33-4eaa-ab61-fabc5d5caae8", resourceCulture);
            }
        }
        
        internal static string e4633966_e9e9_4619_a732_bc8284dada11 {
            get {
                return ResourceManager.GetString("e4633966-e9e9-4619-a732-bc8284dada11", resourceCulture);
            }
        }
        
        internal static string e46fb320_f14e_4c98_8f82_3d3bef1a4cfb {
            get {
                return ResourceManager.GetString("e46fb320-f14e-4c98-8f82-3d3bef1a4cfb", resourceCulture);
            }
        }
        
        internal static string e46fd488_d8c4_4538_9be4_ab8d375ef46d {
            get {
                return ResourceManager.GetString("e46fd488-d8c4-4538-9be4-ab8d375ef46d", resourceCulture);
            }
        }
        
        internal static string e4710a58_af95_49f8_b703_09654d5ab3a6 {
            get {
                return ResourceManager.GetString("e4710a58-af95-49f8-b703-09654d5ab3a6", resourceCulture);
            }
        }
        
        internal static string e47239f8_396e_4adc_a135_b4693717dc7c {
            get {
                return ResourceManager.GetString("e47239f8-396e-4adc-a135-b4693717dc7c", resourceCulture);
            }
        }
        
        internal static string e47a68ba_3f0d_41ea_8862_2d97aed959b6 {
            get {
                return ResourceManager.GetString("e47a68ba-3f0d-41ea-8862-2d97aed959b6", resourceCulture);
            }
        }
        
        internal static string e47d2b9a_7411_4e4f_9cdc_fe849ec2ae21 {
            get {
                return ResourceManager.GetString("e47d2b9a-7411-4e4f-9cdc-fe849ec2ae21", resourceCulture);
            }
        }
        
        internal static string e47d5446_4efc_4581_b958_e4700dc5b388 {
            get {
                return ResourceManager.GetString("e47d5446-4efc-4581-b958-e4700dc5b388", resourceCulture);
            }
        }
        
        internal static string e4836741_5ff2_4529_94cc_0a991c581ed9 {
            get {
                return ResourceManager.GetString("e4836741-5ff2-4529-94cc-0a991c581ed9", resourceCulture);
            }
        }
        
        internal static string e48d1b1f_362a_424b_a23f_c2187a5ade87 {
            get {
                return ResourceManager.GetString("e48d1b1f-362a-424b-a23f-c2187a5ade87", resourceCulture);
            }
        }
        
        internal static string e49431c6_174e_4242_b2bb_365e6e522d9d {
            get {
                return ResourceManager.GetString("e49431c6-174e-4242-b2bb-365e6e522d9d", resourceCulture);
            }
        }
        
        internal static string e49c93df_b083_4c36_a34c_dfa864675d98 {
            get {
                return ResourceManager.GetString("e49c93df-b083-4c36-a34c-dfa864675d98", resourceCulture);
            }
        }
        
        internal static string e49d412d_c7f9_4ccc_b4b3_68350d940453 {
            get {
                return ResourceManager.GetString("e49d412d-c7f9-4ccc-b4b3-68350d940453", resourceCulture);
            }
        }
        
        internal static string e49f06ee_d630_4705_bb3b_eb0c4f041ea2 {
            get {
                return ResourceManager.GetString("e49f06ee-d630-4705-bb3b-eb0c4f041ea2", resourceCulture);
            }
        }
        
        internal static string e4a124ec_93a7_4e36_b9c5_c08ee85b9528 {
            get {
                return ResourceManager.GetString("e4a124ec-93a7-4e36-b9c5-c08ee85b9528", resourceCulture);
            }
        }
        
        internal static string e4b56278_1d5c_4650_b4cf_b622d70ce655 {
            get {
                return ResourceManager.GetString("e4b56278-1d5c-4650-b4cf-b622d70ce655", resourceCulture);
            }
        }
        
        internal static string e4c09135_1467_4b0a_bdec_9c26bf296c07 {
            get {
                return ResourceManager.GetString("e4c09135-1467-4b0a-bdec-9c26bf296c07", resourceCulture);
            }
        }
        
        internal static string e4c506e9_8789_4a48_b793_36e6cd3a5656 {
            get {
                return ResourceManager.GetString("e4c506e9-8789-4a48-b793-36e6cd3a5656", resourceCulture);
            }
        }
        
        internal static string e4c637bb_590b_48cf_babb_b52f9155fe37 {
            get {
                return ResourceManager.GetString("e4c637bb-590b-48cf-babb-b52f9155fe37", resourceCulture);
            }
        }
        
        internal static string e4cf943a_66b1_4d40_8a25_8996cbae5b38 {
            get {
                return ResourceManager.GetString("e4cf943a-66b1-4d40-8a25-8996cbae5b38", resourceCulture);
            }
        }
        
        internal static string e4d92124_8f96_497d_b0c5_ec057be0ea6b {
            get {
                return ResourceManager.GetString("e4d92124-8f96-497d-b0c5-ec057be0ea6b", resourceCulture);
            }
        }
        
        internal static string e4df4268_2f50_441c_bb8b_f2ebd152236b {
            get {
                return ResourceManager.GetString("e4df4268-2f50-441c-bb8b-f2ebd152236b", resourceCulture);
            }
        }
        
        internal static string e4e36a6a_c035_4c33_8bf1_9ba26c5c38ef {
            get {
                return ResourceManager.GetString("e4e36a6a-c035-4c33-8bf1-9ba26c5c38ef", resourceCulture);
            }
        }
        
        internal static string e4eb905f_42ed_45fe_beba_6d54edf6ff0e {
            get {
                return ResourceManager.GetString("e4eb905f-42ed-45fe-beba-6d54edf6ff0e", resourceCulture);
            }
        }
        
        internal static string e4f3b14d_0d47_4b11_b8fa_81965a42d69d {
            get {
                return ResourceManager.GetString("e4f3b14d-0d47-4b11-b8fa-81965a42d69d", resourceCulture);
            }
        }
        
        internal static string e4f6890f_95c2_4511_b847_35ea7f9ea468 {
            get {
                return ResourceManager.GetString("e4f6890f-95c2-4511-b847-35ea7f9ea468", resourceCulture);
            }
        }
        
        internal static string e4fc45c2_65c0_445a_acd5_02335acc2a0c {
            get {
                return ResourceManager.GetString("e4fc45c2-65c0-445a-acd5-02335acc2a0c", resourceCulture);
            }
        }
        
        internal static string e501292b_d283_418e_99ed_097038433154 {
            get {
                return ResourceManager.GetString("e501292b-d283-418e-99ed-097038433154", resourceCulture);
            }
        }
        
        internal static string e5051eb3_65b4_468c_b756_8af31387b8bf {
            get {
                return ResourceManager.GetString("e5051eb3-65b4-468c-b756-8af31387b8bf", resourceCulture);
            }
        }
        
        internal static string e50de533_a290_4416_a4c7_20d94f8cabcc {
            get {
                return ResourceManager.GetString("e50de533-a290-4416-a4c7-20d94f8cabcc", resourceCulture);
            }
        }
        
        internal static string e50f9735_dd89_4875_8fb6_e85944ae1134 {
            get {
                return ResourceManager.GetString("e50f9735-dd89-4875-8fb6-e85944ae1134", resourceCulture);
            }
        }
        
        internal static string e513105a_1992_4d5a_953c_97eab2b53f82 {
            get {
                return ResourceManager.GetString("e513105a-1992-4d5a-953c-97eab2b53f82", resourceCulture);
            }
        }
        
        internal static string e51acb7c_ce75_4b81_9754_f11b52c44a5a {
            get {
                return ResourceManager.GetString("e51acb7c-ce75-4b81-9754-f11b52c44a5a", resourceCulture);
            }
        }
        
        internal static string e520d1c0_2176_4f75_a733_525a2b46fab2 {
            get {
                return ResourceManager.GetString("e520d1c0-2176-4f75-a733-525a2b46fab2", resourceCulture);
            }
        }
        
        internal static string e525d98c_0cfd_48af_bac0_3f9060a56c47 {
            get {
                return ResourceManager.GetString("e525d98c-0cfd-48af-bac0-3f9060a56c47", resourceCulture);
            }
        }
        
        internal static string e529b20a_e92b_414f_9e2d_eac3f7685b0e {
            get {
                return ResourceManager.GetString("e529b20a-e92b-414f-9e2d-eac3f7685b0e", resourceCulture);
            }
        }
        
        internal static string e52b4a23_e6a0_49c4_9038_1fe99d1f0d85 {
            get {
                return ResourceManager.GetString("e52b4a23-e6a0-49c4-9038-1fe99d1f0d85", resourceCulture);
            }
        }
        
        internal static string e52d354d_fa0b_4ac8_b4ef_8c3b6376e624 {
            get {
                return ResourceManager.GetString("e52d354d-fa0b-4ac8-b4ef-8c3b6376e624", resourceCulture);
            }
        }
        
        internal static string e534fb37_8ce5_486d_bff1_5fa5945b1150 {
            get {
                return ResourceManager.GetString("e534fb37-8ce5-486d-bff1-5fa5945b1150", resourceCulture);
            }
        }
        
        internal static string e544c66f_d901_42b5_9747_eb9608c60cb4 {
            get {
                return ResourceManager.GetString("e544c66f-d901-42b5-9747-eb9608c60cb4", resourceCulture);
            }
        }
        
        internal static string e55c1b71_5b9e_4329_9bcf_524e46f596d1 {
            get {
                return ResourceManager.GetString("e55c1b71-5b9e-4329-9bcf-524e46f596d1", resourceCulture);
            }
        }
        
        internal static string e56a0692_b090_4dcd_8d04_e25f12ace374 {
            get {
                return ResourceManager.GetString("e56a0692-b090-4dcd-8d04-e25f12ace374", resourceCulture);
            }
        }
        
        internal static string e56fd77a_1d01_41c6_85d2_807c09250abd {
            get {
                return ResourceManager.GetString("e56fd77a-1d01-41c6-85d2-807c09250abd", resourceCulture);
            }
        }
        
        internal static string e5766876_2f28_4929_a383_ffed72940b4f {
            get {
                return ResourceManager.GetString("e5766876-2f28-4929-a383-ffed72940b4f", resourceCulture);
            }
        }
        
        internal static string e579f105_78ec_4633_814c_60d9a602781c {
            get {
                return ResourceManager.GetString("e579f105-78ec-4633-814c-60d9a602781c", resourceCulture);
            }
        }
        
        internal static string e587b78c_6d4c_42de_8968_3939e7c78877 {
            get {
                return ResourceManager.GetString("e587b78c-6d4c-42de-8968-3939e7c78877", resourceCulture);
            }
        }
        
        internal static string e58cde78_8c6d_47d9_a5f1_88917923b877 {
            get {
                return ResourceManager.GetString("e58cde78-8c6d-47d9-a5f1-88917923b877", resourceCulture);
            }
        }
        
        internal static string e593d0d2_e654_45dd_8dbb_ae506ff4dc70 {
            get {
                return ResourceManager.GetString("e593d0d2-e654-45dd-8dbb-ae506ff4dc70", resourceCulture);
            }
        }
        
        internal static string e596df32_5f1a_488a_b7dd_9c62afeb32fa {
            get {
                return ResourceManager.GetString("e596df32-5f1a-488a-b7dd-9c62afeb32fa", resourceCulture);
            }
        }
        
        internal static string e5a3a384_8f51_4faf_b158_265980fa4afb {
            get {
                return ResourceManager.GetString("e5a3a384-8f51-4faf-b158-265980fa4afb", resourceCulture);
            }
        }
        
        internal static string e5a8022e_08f3_45eb_89e3_b6fe3e822d1e {
            get {
                return ResourceManager.GetString("e5a8022e-08f3-45eb-89e3-b6fe3e822d1e", resourceCulture);
            }
        }
        
        internal static string e5a96a4c_43ad_4bbc_9934_419c4d3b4416 {
            get {
                return ResourceManager.GetString("e5a96a4c-43ad-4bbc-9934-419c4d3b4416", resourceCulture);
            }
        }
        
        internal static string e5b0d315_47e9_4ba4_8554_7d10fac20e10 {
            get {
                return ResourceManager.GetString("e5b0d315-47e9-4ba4-8554-7d10fac20e10", resourceCulture);
            }
        }
        
        internal static string e5c061c9_b340_434a_be5b_8e40007d25f2 {
            get {
                return ResourceManager.GetString("e5c061c9-b340-434a-be5b-8e40007d25f2", resourceCulture);
            }
        }
        
        internal static string e5c0e071_3ed6_4651_8c8e_7cd0a1118968 {
            get {
                return ResourceManager.GetString("e5c0e071-3ed6-4651-8c8e-7cd0a1118968", resourceCulture);
            }
        }
        
        internal static string e5c1d39a_1816_4c97_a041_1a928e4daaa5 {
            get {
                return ResourceManager.GetString("e5c1d39a-1816-4c97-a041-1a928e4daaa5", resourceCulture);
            }
        }
        
        internal static string e5c7d2ea_a960_406e_a990_714ca5a047f8 {
            get {
                return ResourceManager.GetString("e5c7d2ea-a960-406e-a990-714ca5a047f8", resourceCulture);
            }
        }
        
        internal static string e5d23ebe_545b_4307_a458_a9a800b5502f {
            get {
                return ResourceManager.GetString("e5d23ebe-545b-4307-a458-a9a800b5502f", resourceCulture);
            }
        }
        
        internal static string e5d90879_e8be_4d3a_9b3e_4a01d7066fb4 {
            get {
                return ResourceManager.GetString("e5d90879-e8be-4d3a-9b3e-4a01d7066fb4", resourceCulture);
            }
        }
        
        internal static string e5db9142_4906_4d34_a2de_4ac0596e66cd {
            get {
                return ResourceManager.GetString("e5db9142-4906-4d34-a2de-4ac0596e66cd", resourceCulture);
            }
        }
        
        internal static string e5dcfbc6_12d4_4196_848e_2852aea614ca {
            get {
                return ResourceManager.GetString("e5dcfbc6-12d4-4196-848e-2852aea614ca", resourceCulture);
            }
        }
        
        internal static string e5e2a7b1_2065_41ef_8d65_a4e87846de52 {
            get {
                return ResourceManager.GetString("e5e2a7b1-2065-41ef-8d65-a4e87846de52", resourceCulture);
            }
        }
        
        internal static string e5ecbc1d_c3a8_474e_829a_f521f2c198b3 {
            get {
                return ResourceManager.GetString("e5ecbc1d-c3a8-474e-829a-f521f2c198b3", resourceCulture);
            }
        }
        
        internal static string e5eed61f_37c0_4426_bc04_eac79312ab3b {
            get {
                return ResourceManager.GetString("e5eed61f-37c0-4426-bc04-eac79312ab3b", resourceCulture);
            }
        }
        
        internal static string e5f3bb55_26a6_4a60_b7f7_ccd78f01c316 {
            get {
                return ResourceManager.GetString("e5f3bb55-26a6-4a60-b7f7-ccd78f01c316", resourceCulture);
            }
        }
        
        internal static string e5fb4251_ddf8_48f6_94b6_c0f0e6fa1e41 {
            get {
                return ResourceManager.GetString("e5fb4251-ddf8-48f6-94b6-c0f0e6fa1e41", resourceCulture);
            }
        }
        
        internal static string e5fc2141_73bb_47a2_b924_15884f2a0ce2 {
            get {
                return ResourceManager.GetString("e5fc2141-73bb-47a2-b924-15884f2a0ce2", resourceCulture);
            }
        }
        
        internal static string e6049ff9_e261_40a0_8c02_d154f6754e16 {
            get {
                return ResourceManager.GetString("e6049ff9-e261-40a0-8c02-d154f6754e16", resourceCulture);
            }
        }
        
        internal static string e61446b3_2f92_4c46_a14d_b36e225fc00c {
            get {
                return ResourceManager.GetString("e61446b3-2f92-4c46-a14d-b36e225fc00c", resourceCulture);
            }
        }
        
        internal static string e629f9f0_0ce7_4cfc_a218_3e59affd0baa {
            get {
                return ResourceManager.GetString("e629f9f0-0ce7-4cfc-a218-3e59affd0baa", resourceCulture);
            }
        }
        
        internal static string e62bc846_02bc_4f55_b31d_6342724d865f {
            get {
                return ResourceManager.GetString("e62bc846-02bc-4f55-b31d-6342724d865f", resourceCulture);
            }
        }
        
        internal static string e62f19f5_8a6a_4328_9562_c2e030bcbfd9 {
            get {
                return ResourceManager.GetString("e62f19f5-8a6a-4328-9562-c2e030bcbfd9", resourceCulture);
            }
        }
        
        internal static string e633560d_26ac_41e6_a3a0_ccb9d6632695 {
            get {
                return ResourceManager.GetString("e633560d-26ac-41e6-a3a0-ccb9d6632695", resourceCulture);
            }
        }
        
        internal static string e6395149_a2f3_4a55_bdf3_f227d9ac077c {
            get {
                return ResourceManager.GetString("e6395149-a2f3-4a55-bdf3-f227d9ac077c", resourceCulture);
            }
        }
        
        internal static string e639d61e_e3d9_4d2a_8326_ee2f0246cc12 {
            get {
                return ResourceManager.GetString("e639d61e-e3d9-4d2a-8326-ee2f0246cc12", resourceCulture);
            }
        }
        
        internal static string e6458060_0231_4d80_8010_7ac9848aa731 {
            get {
                return ResourceManager.GetString("e6458060-0231-4d80-8010-7ac9848aa731", resourceCulture);
            }
        }
        
        internal static string e65c588d_cb12_4274_ad7a_99f51f770090 {
            get {
                return ResourceManager.GetString("e65c588d-cb12-4274-ad7a-99f51f770090", resourceCulture);
            }
        }
        
        internal static string e65c8a88_991b_410e_bc38_dff3b85b552d {
            get {
                return ResourceManager.GetString("e65c8a88-991b-410e-bc38-dff3b85b552d", resourceCulture);
            }
        }
        
        internal static string e669ac89_ab3f_4df4_ba54_a6c44fb9cfe0 {
            get {
                return ResourceManager.GetString("e669ac89-ab3f-4df4-ba54-a6c44fb9cfe0", resourceCulture);
            }
        }
        
        internal static string e66ca4db_c04a_4ed2_8eab_092e11eb1f6f {
            get {
                return ResourceManager.GetString("e66ca4db-c04a-4ed2-8eab-092e11eb1f6f", resourceCulture);
            }
        }
        
        internal static string e66dd3db_5157_4b40_8ae1_8d6fc8388706 {
            get {
                return ResourceManager.GetString("e66dd3db-5157-4b40-8ae1-8d6fc8388706", resourceCulture);
            }
        }
        
        internal static string e673714c_432e_47ff_88fd_fef184b8bb21 {
            get {
                return ResourceManager.GetString("e673714c-432e-47ff-88fd-fef184b8bb21", resourceCulture);
            }
        }
        
        internal static string e67416de_717f_455f_a1eb_3534b2c6df51 {
            get {
                return ResourceManager.GetString("e67416de-717f-455f-a1eb-3534b2c6df51", resourceCulture);
            }
        }
        
        internal static string e6772f8d_4b3f_4991_b55a_efeaa5f542bf {
            get {
                return ResourceManager.GetString("e6772f8d-4b3f-4991-b55a-efeaa5f542bf", resourceCulture);
            }
        }
        
        internal static string e683e9fc_25e8_434c_9ccc_70ffcfa396f8 {
            get {
                return ResourceManager.GetString("e683e9fc-25e8-434c-9ccc-70ffcfa396f8", resourceCulture);
            }
        }
        
        internal static string e68567cd_4671_416d_b687_dc88105e942c {
            get {
                return ResourceManager.GetString("e68567cd-4671-416d-b687-dc88105e942c", resourceCulture);
            }
        }
        
        internal static string e68657a8_a209_4008_bfc5_f96867de6fe5 {
            get {
                return ResourceManager.GetString("e68657a8-a209-4008-bfc5-f96867de6fe5", resourceCulture);
            }
        }
    }
}
