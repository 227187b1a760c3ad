namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _6312a26c_683e_43c9_8e30_d6b72a27c897 {
            get {
                return ResourceManager.GetString("6312a26c-683e-43c9-8e30-d6b72a27c897", resourceCulture);
            }
        }
        
        internal static string _6312a435_b597_4256_8d1c_15f25e42c0b2 {
            get {
                return ResourceManager.GetString("6312a435-b597-4256-8d1c-15f25e42c0b2", resourceCulture);
            }
        }
        
        internal static string _63155a9e_a898_4537_8fe6_6c513e5f5b58 {
            get {
                return ResourceManager.GetString("63155a9e-a898-4537-8fe6-6c513e5f5b58", resourceCulture);
            }
        }
        
        internal static string _631f4bab_d5e5_4c70_ba25_d6252fc0ee77 {
            get {
                return ResourceManager.GetString("631f4bab-d5e5-4c70-ba25-d6252fc0ee77", resourceCulture);
            }
        }
        
        internal static string _6324422f_75a2_487e_8b41_40886e200239 {
            get {
                return ResourceManager.GetString("6324422f-75a2-487e-8b41-40886e200239", resourceCulture);
            }
        }
        
        internal static string _632a5b90_5181_43ff_968e_f115b8b397f1 {
            get {
                return ResourceManager.GetString("632a5b90-5181-43ff-968e-f115b8b397f1", resourceCulture);
            }
        }
        
        internal static string _63304e2a_79df_417d_b903_e086b3ceb0b5 {
            get {
                return ResourceManager.GetString("63304e2a-79df-417d-b903-e086b3ceb0b5", resourceCulture);
            }
        }
        
        internal static string _633b8532_3b6c_45c9_be7e_b8919ccf68bc {
            get {
                return ResourceManager.GetString("633b8532-3b6c-45c9-be7e-b8919ccf68bc", resourceCulture);
            }
        }
        
        internal static string _6340adad_2009_47d2_8fb6_bc92b7949ba6 {
            get {
                return ResourceManager.GetString("6340adad-2009-47d2-8fb6-bc92b7949ba6", resourceCulture);
            }
        }
        
        internal static string _63491c11_e446_417e_a180_97e4fbbe65be {
            get {
                return ResourceManager.GetString("63491c11-e446-417e-a180-97e4fbbe65be", resourceCulture);
            }
        }
        
        internal static string _634f15a0_3876_4b11_aed6_b295002e161d {
            get {
                return ResourceManager.GetString("634f15a0-3876-4b11-aed6-b295002e161d", resourceCulture);
            }
        }
        
        internal static string _6351d364_6d61_403f_aa74_143d4dac4e28 {
            get {
                return ResourceManager.GetString("6351d364-6d61-403f-aa74-143d4dac4e28", resourceCulture);
            }
        }
        
        internal static string _63555dcc_5a22_44d6_be59_7c7b2ebb2c3c {
            get {
                return ResourceManager.GetString("63555dcc-5a22-44d6-be59-7c7b2ebb2c3c", resourceCulture);
            }
        }
        
        internal static string _63567654_6924_4830_a733_cc2e5dc937e8 {
            get {
                return ResourceManager.GetString("63567654-6924-4830-a733-cc2e5dc937e8", resourceCulture);
            }
        }
        
        internal static string _63629a12_686b_45a2_94c1_77c7906e6f98 {
            get {
                return ResourceManager.GetString("63629a12-686b-45a2-94c1-77c7906e6f98", resourceCulture);
            }
        }
        
        internal static string _636d6370_7699_43d1_90c3_09d4166f1c10 {
            get {
                return ResourceManager.GetString("636d6370-7699-43d1-90c3-09d4166f1c10", resourceCulture);
            }
        }
        
        internal static string _637f1037_afcb_4c1f_bfe0_0d397ef0e3d3 {
            get {
                return ResourceManager.GetString("637f1037-afcb-4c1f-bfe0-0d397ef0e3d3", resourceCulture);
            }
        }
        
        internal static string _6380a5dc_8778_48db_b3fc_2a4c7b7f7a61 {
            get {
                return ResourceManager.GetString("6380a5dc-8778-48db-b3fc-2a4c7b7f7a61", resourceCulture);
            }
        }
        
        internal static string _63827fd2_50e5_48d4_ba21_53931e030f3b {
            get {
                return ResourceManager.GetString("63827fd2-50e5-48d4-ba21-53931e030f3b", resourceCulture);
            }
        }
        
        internal static string _63894a42_c2ac_457d_a34a_0fbbde30139a {
            get {
                return ResourceManager.GetString("63894a42-c2ac-457d-a34a-0fbbde30139a", resourceCulture);
            }
        }
        
        internal static string _6389c4a9_37a9_4e46_9a9f_ca68b6c181bd {
            get {
                return ResourceManager.GetString("6389c4a9-37a9-4e46-9a9f-ca68b6c181bd", resourceCulture);
            }
        }
        
        internal static string _63a5ec6b_9133_4bc1_8f48_bc305402d2a4 {
            get {
                return ResourceManager.GetString("63a5ec6b-9133-4bc1-8f48-bc305402d2a4", resourceCulture);
            }
        }
        
        internal static string _63aa2c9e_d0fd_49c5_a27d_beeaf0ed3afa {
            get {
                return ResourceManager.GetString("63aa2c9e-d0fd-49c5-a27d-beeaf0ed3afa", resourceCulture);
            }
        }
        
        internal static string _63ac49dd_3b51_456a_b3ce_75789e2bc4b9 {
            get {
                return ResourceManager.GetString("63ac49dd-3b51-456a-b3ce-75789e2bc4b9", resourceCulture);
            }
        }
        
        internal static string _63b2274e_b209_4532_9fbd_4e7eb51d2fa0 {
            get {
                return ResourceManager.GetString("63b2274e-b209-4532-9fbd-4e7eb51d2fa0", resourceCulture);
            }
        }
        
        internal static string _63b4194d_70c9_41d8_87d0_2ab08c6e2efa {
            get {
                return ResourceManager.GetString("63b4194d-70c9-41d8-87d0-2ab08c6e2efa", resourceCulture);
            }
        }
        
        internal static string _63b8e0c8_cf02_4452_a65b_6a431187b538 {
            get {
                return ResourceManager.GetString("63b8e0c8-cf02-4452-a65b-6a431187b538", resourceCulture);
            }
        }
        
        internal static string _63be1e43_d057_4882_874f_2b8aff1c9d2f {
            get {
                return ResourceManager.GetString("63be1e43-d057-4882-874f-2b8aff1c9d2f", resourceCulture);
            }
        }
        
        internal static string _63bf9e55_358f_4422_a1b1_854df7cf9762 {
            get {
                return ResourceManager.GetString("63bf9e55-358f-4422-a1b1-854df7cf9762", resourceCulture);
            }
        }
        
        internal static string _63c037f7_3884_4b22_b400_293c15a83d37 {
            get {
                return ResourceManager.GetString("63c037f7-3884-4b22-b400-293c15a83d37", resourceCulture);
            }
        }
        
        internal static string _63c785ed_a48a_4462_859c_3430e1b74ea5 {
            get {
                return ResourceManager.GetString("63c785ed-a48a-4462-859c-3430e1b74ea5", resourceCulture);
            }
        }
        
        internal static string _63cf8940_9906_4c43_ba40_01f84d2b855b {
            get {
                return ResourceManager.GetString("63cf8940-9906-4c43-ba40-01f84d2b855b", resourceCulture);
            }
        }
        
        internal static string _63d098ab_751c_4087_aa96_ac7904ab307d {
            get {
                return ResourceManager.GetString("63d098ab-751c-4087-aa96-ac7904ab307d", resourceCulture);
            }
        }
        
        internal static string _63d48746_edf8_4ca5_a0b5_ee0ec20d1677 {
            get {
                return ResourceManager.GetString("63d48746-edf8-4ca5-a0b5-ee0ec20d1677", resourceCulture);
            }
        }
        
        internal static string _63d6db96_76f1_4cc1_b14f_b0eef399e360 {
            get {
                return ResourceManager.GetString("63d6db96-76f1-4cc1-b14f-b0eef399e360", resourceCulture);
            }
        }
        
        internal static string _63e6072a_651e_4820_8438_b1fba6559d21 {
            get {
                return ResourceManager.GetString("63e6072a-651e-4820-8438-b1fba6559d21", resourceCulture);
            }
        }
        
        internal static string _63f29903_d38d_4b34_8990_adc8c6c4c10b {
            get {
                return ResourceManager.GetString("63f29903-d38d-4b34-8990-adc8c6c4c10b", resourceCulture);
            }
        }
        
        internal static string _6408ca0d_b83e_47f3_92c7_04c00ca3d8cf {
            get {
                return ResourceManager.GetString("6408ca0d-b83e-47f3-92c7-04c00ca3d8cf", resourceCulture);
            }
        }
        
        internal static string _6411b5a0_824c_4a08_af4c_c2b9688064f5 {
            get {
                return ResourceManager.GetString("6411b5a0-824c-4a08-af4c-c2b9688064f5", resourceCulture);
            }
        }
        
        internal static string _6413fd72_b110_4964_a471_a4f5095d197e {
            get {
                return ResourceManager.GetString("6413fd72-b110-4964-a471-a4f5095d197e", resourceCulture);
            }
        }
        
        internal static string _6416b221_d9d2_4f71_9056_8d4e5e89fa9b {
            get {
                return ResourceManager.GetString("6416b221-d9d2-4f71-9056-8d4e5e89fa9b", resourceCulture);
            }
        }
        
        internal static string _64227f0c_6a26_4484_9570_69f56df8f540 {
            get {
                return ResourceManager.GetString("64227f0c-6a26-4484-9570-69f56df8f540", resourceCulture);
            }
        }
        
        internal static string _64276606_bd08_473a_8616_109b4e9c1fe1 {
            get {
                return ResourceManager.GetString("64276606-bd08-473a-8616-109b4e9c1fe1", resourceCulture);
            }
        }
        
        internal static string _643b2dbf_c9f9_4c34_8cd6_cf628692e4d8 {
            get {
                return ResourceManager.GetString("643b2dbf-c9f9-4c34-8cd6-cf628692e4d8", resourceCulture);
            }
        }
        
        internal static string _64434550_24d6_4c4e_ad8a_8a7f2611b5b3 {
            get {
                return ResourceManager.GetString("64434550-24d6-4c4e-ad8a-8a7f2611b5b3", resourceCulture);
            }
        }
        
        internal static string _6446932b_66bc_4cf3_b21c_29a3d2c88de5 {
            get {
                return ResourceManager.GetString("6446932b-66bc-4cf3-b21c-29a3d2c88de5", resourceCulture);
            }
        }
        
        internal static string _644803ac_573b_4dcf_81d9_c45cc6248d4d {
            get {
                return ResourceManager.GetString("644803ac-573b-4dcf-81d9-c45cc6248d4d", resourceCulture);
            }
        }
        
        internal static string _64505381_7b38_44ed_a94b_ab5b03b14efa {
            get {
                return ResourceManager.GetString("64505381-7b38-44ed-a94b-ab5b03b14efa", resourceCulture);
            }
        }
        
        internal static string _64549045_aa53_4634_9963_d51d59e966a6 {
            get {
                return ResourceManager.GetString("64549045-aa53-4634-9963-d51d59e966a6", resourceCulture);
            }
        }
        
        internal static string _6455f11c_03a2_4973_ba74_d3825801d2f2 {
            get {
                return ResourceManager.GetString("6455f11c-03a2-4973-ba74-d3825801d2f2", resourceCulture);
            }
        }
        
        internal static string _645a541d_e04c_45e6_ab26_1ead83a11db0 {
            get {
                return ResourceManager.GetString("645a541d-e04c-45e6-ab26-1ead83a11db0", resourceCulture);
            }
        }
        
        internal static string _64620871_f8e1_4043_a69d_e0a0d11ec7a7 {
            get {
                return ResourceManager.GetString("64620871-f8e1-4043-a69d-e0a0d11ec7a7", resourceCulture);
            }
        }
        
        internal static string _6462abcf_e62f_4aa2_8f2f_66645c8aa630 {
            get {
                return ResourceManager.GetString("6462abcf-e62f-4aa2-8f2f-66645c8aa630", resourceCulture);
            }
        }
        
        internal static string _6462c5d6_73bc_477b_9b50_defbc222d5e3 {
            get {
                return ResourceManager.GetString("6462c5d6-73bc-477b-9b50-defbc222d5e3", resourceCulture);
            }
        }
        
        internal static string _6464dc0d_76a8_4c3a_8673_a5c04ac256d5 {
            get {
                return ResourceManager.GetString("6464dc0d-76a8-4c3a-8673-a5c04ac256d5", resourceCulture);
            }
        }
        
        internal static string _646a624b_c96e_4140_86b2_9e3a5885257a {
            get {
                return ResourceManager.GetString("646a624b-c96e-4140-86b2-9e3a5885257a", resourceCulture);
            }
        }
        
        internal static string _6476fdcc_09bc_4ef9_b20c_961dfffe985a {
            get {
                return ResourceManager.GetString("6476fdcc-09bc-4ef9-b20c-961dfffe985a", resourceCulture);
            }
        }
        
        internal static string _64789be9_743b_49a1_9fb3_e567c11177d8 {
            get {
                return ResourceManager.GetString("64789be9-743b-49a1-9fb3-e567c11177d8", resourceCulture);
            }
        }
        
        internal static string _64825a4d_426a_438b_a106_f6be78f6f767 {
            get {
                return ResourceManager.GetString("64825a4d-426a-438b-a106-f6be78f6f767", resourceCulture);
            }
        }
        
        internal static string _649d2eb0_6417_4b77_b66a_de0b47b4b4a8 {
            get {
                return ResourceManager.GetString("649d2eb0-6417-4b77-b66a-de0b47b4b4a8", resourceCulture);
            }
        }
        
        internal static string _64a19eb9_4842_434f_8d20_fedcc50a9289 {
            get {
                return ResourceManager.GetString("64a19eb9-4842-434f-8d20-fedcc50a9289", resourceCulture);
            }
        }
        
        internal static string _64a26442_01eb_4b56_8aae_686fdf65f633 {
            get {
                return ResourceManager.GetString("64a26442-01eb-4b56-8aae-686fdf65f633", resourceCulture);
            }
        }
        
        internal static string _64ab3965_b53b_41b2_9306_0275d2ab7bd7 {
            get {
                return ResourceManager.GetString("64ab3965-b53b-41b2-9306-0275d2ab7bd7", resourceCulture);
            }
        }
        
        internal static string _64b57093_8eec_4857_ac72_6a8588f3586c {
            get {
                return ResourceManager.GetString("64b57093-8eec-4857-ac72-6a8588f3586c", resourceCulture);
            }
        }
        
        internal static string _64b8694b_b464_4c7e_b2bb_2a9aeab8bf0c {
            get {
                return ResourceManager.GetString("64b8694b-b464-4c7e-b2bb-2a9aeab8bf0c", resourceCulture);
            }
        }
        
        internal static string _64b9ee00_ecee_4b8d_8cd0_db48393b3da8 {
            get {
                return ResourceManager.GetString("64b9ee00-ecee-4b8d-8cd0-db48393b3da8", resourceCulture);
            }
        }
        
        internal static string _64bbc0c0_c17b_4aaf_a247_be1a21e9ca07 {
            get {
                return ResourceManager.GetString("64bbc0c0-c17b-4aaf-a247-be1a21e9ca07", resourceCulture);
            }
        }
        
        internal static string _64bd3975_edc4_4a24_afb4_0fa31f1a9a28 {
            get {
                return ResourceManager.GetString("64bd3975-edc4-4a24-afb4-0fa31f1a9a28", resourceCulture);
            }
        }
        
        internal static string _64be826a_4529_493b_890d_1e0f0214c663 {
            get {
                return ResourceManager.GetString("64be826a-4529-493b-890d-1e0f0214c663", resourceCulture);
            }
        }
        
        internal static string _64d3f261_57f9_4d2a_9992_d9045184e999 {
            get {
                return ResourceManager.GetString("64d3f261-57f9-4d2a-9992-d9045184e999", resourceCulture);
            }
        }
        
        internal static string _64d6282b_53d3_4a07_a7de_3baf4f10ec1c {
            get {
                return ResourceManager.GetString("64d6282b-53d3-4a07-a7de-3baf4f10ec1c", resourceCulture);
            }
        }
        
        internal static string _64d6e965_6683_4c65_9ffe_08a1ec7ce71b {
            get {
                return ResourceManager.GetString("64d6e965-6683-4c65-9ffe-08a1ec7ce71b", resourceCulture);
            }
        }
        
        internal static string _64d8cff6_9e13_468d_a6f2_86194c87ef33 {
            get {
                return ResourceManager.GetString("64d8cff6-9e13-468d-a6f2-86194c87ef33", resourceCulture);
            }
        }
        
        internal static string _64da0610_aa9e_4c92_83c3_cd0be4bc0ebd {
            get {
                return ResourceManager.GetString("64da0610-aa9e-4c92-83c3-cd0be4bc0ebd", resourceCulture);
            }
        }
        
        internal static string _64da2291_6916_409c_8fc6_c8d66ad82d61 {
            get {
                return ResourceManager.GetString("64da2291-6916-409c-8fc6-c8d66ad82d61", resourceCulture);
            }
        }
        
        internal static string _64db0157_ec20_42fb_8e1f_671b5531f16b {
            get {
                return ResourceManager.GetString("64db0157-ec20-42fb-8e1f-671b5531f16b", resourceCulture);
            }
        }
        
        internal static string _64dbf6b2_c51a_4124_bad6_651f4bd2621b {
            get {
                return ResourceManager.GetString("64dbf6b2-c51a-4124-bad6-651f4bd2621b", resourceCulture);
            }
        }
        
        internal static string _64df05fd_7dd6_4503_8d46_a0ff00df8917 {
            get {
                return ResourceManager.GetString("64df05fd-7dd6-4503-8d46-a0ff00df8917", resourceCulture);
            }
        }
        
        internal static string _64e2ce6f_c3f1_4990_a6dd_e10d05029648 {
            get {
                return ResourceManager.GetString("64e2ce6f-c3f1-4990-a6dd-e10d05029648", resourceCulture);
            }
        }
        
        internal static string _64e38b36_ab43_4e54_8bda_2a80f7bd6540 {
            get {
                return ResourceManager.GetString("64e38b36-ab43-4e54-8bda-2a80f7bd6540", resourceCulture);
            }
        }
        
        internal static string _64ee40df_e167_43ed_8bfc_7a701975d45a {
            get {
                return ResourceManager.GetString("64ee40df-e167-43ed-8bfc-7a701975d45a", resourceCulture);
            }
        }
        
        internal static string _64f5436e_3be0_42f9_bb48_6fc40c824525 {
            get {
                return ResourceManager.GetString("64f5436e-3be0-42f9-bb48-6fc40c824525", resourceCulture);
            }
        }
        
        internal static string _64f6e58a_8f80_4f85_9907_a1397192d3c0 {
            get {
                return ResourceManager.GetString("64f6e58a-8f80-4f85-9907-a1397192d3c0", resourceCulture);
            }
        }
        
        internal static string _64fdda40_4226_4af1_90c7_049746fae363 {
            get {
                return ResourceManager.GetString("64fdda40-4226-4af1-90c7-049746fae363", resourceCulture);
            }
        }
        
        internal static string _64fe5560_8a09_4fe6_b19b_696603891877 {
            get {
                return ResourceManager.GetString("64fe5560-8a09-4fe6-b19b-696603891877", resourceCulture);
            }
        }
        
        internal static string _650022f6_3255_40cc_963f_b886babeee0c {
            get {
                return ResourceManager.GetString("650022f6-3255-40cc-963f-b886babeee0c", resourceCulture);
            }
        }
        
        internal static string _65107fb0_ec24_4a41_9375_c8b2b8764341 {
            get {
                return ResourceManager.GetString("65107fb0-ec24-4a41-9375-c8b2b8764341", resourceCulture);
            }
        }
        
        internal static string _65172b43_a3eb_438a_976e_e5b2bb3990d9 {
            get {
                return ResourceManager.GetString("65172b43-a3eb-438a-976e-e5b2bb3990d9", resourceCulture);
            }
        }
        
        internal static string _651f4f81_fc65_4381_b254_06748d998f61 {
            get {
                return ResourceManager.GetString("651f4f81-fc65-4381-b254-06748d998f61", resourceCulture);
            }
        }
        
        internal static string _652ae79a_4a9d_4a6a_b8b0_adec076691d1 {
            get {
                return ResourceManager.GetString("652ae79a-4a9d-4a6a-b8b0-adec076691d1", resourceCulture);
            }
        }
        
        internal static string _6531638d_9194_4320_8b03_2b55e1b19d8c {
            get {
                return ResourceManager.GetString("6531638d-9194-4320-8b03-2b55e1b19d8c", resourceCulture);
            }
        }
        
        internal static string _6533ef4a_b278_4e44_b76b_a2a784c3b286 {
            get {
                return ResourceManager.GetString("6533ef4a-b278-4e44-b76b-a2a784c3b286", resourceCulture);
            }
        }
        
        internal static string _65352ff4_c847_4e52_a357_f661dc3641d6 {
            get {
                return ResourceManager.GetString("65352ff4-c847-4e52-a357-f661dc3641d6", resourceCulture);
            }
        }
        
        internal static string _653a4cc1_b1ff_4c67_a82e_07df4bb07adb {
            get {
                return ResourceManager.GetString("653a4cc1-b1ff-4c67-a82e-07df4bb07adb", resourceCulture);
            }
        }
        
        internal static string _653ca575_0021_400f_90bc_fa3ca123749e {
            get {
                return ResourceManager.GetString("653ca575-0021-400f-90bc-fa3ca123749e", resourceCulture);
            }
        }
        
        internal static string _653d059b_3f0c_4682_a663_5c343387a7a9 {
            get {
                return ResourceManager.GetString("653d059b-3f0c-4682-a663-5c343387a7a9", resourceCulture);
            }
        }
        
        internal static string _6544fa84_fd5a_4a4c_9a69_e98bafc6b22d {
            get {
                return ResourceManager.GetString("6544fa84-fd5a-4a4c-9a69-e98bafc6b22d", resourceCulture);
            }
        }
        
        internal static string _654c9937_29a2_4ef1_a481_2de614c1397b {
            get {
                return ResourceManager.GetString("654c9937-29a2-4ef1-a481-2de614c1397b", resourceCulture);
            }
        }
        
        internal static string _65569e66_45c1_42ca_890a_3f6140d102dc {
            get {
                return ResourceManager.GetString("65569e66-45c1-42ca-890a-3f6140d102dc", resourceCulture);
            }
        }
        
        internal static string _65691e73_90dc_4dba_8af7_dc757e7a8ad5 {
            get {
                return ResourceManager.GetString("65691e73-90dc-4dba-8af7-dc757e7a8ad5", resourceCulture);
            }
        }
        
        internal static string _656cdc72_5a2f_4474_9901_c462e12144e3 {
            get {
                return ResourceManager.GetString("656cdc72-5a2f-4474-9901-c462e12144e3", resourceCulture);
            }
        }
        
        internal static string _656d9ef0_0ebe_4ec4_bdc3_e249516f7c49 {
            get {
                return ResourceManager.GetString("656d9ef0-0ebe-4ec4-bdc3-e249516f7c49", resourceCulture);
            }
        }
        
        internal static string _656e7212_2afe_4b76_bf3d_5b91b4fee305 {
            get {
                return ResourceManager.GetString("656e7212-2afe-4b76-bf3d-5b91b4fee305", resourceCulture);
            }
        }
        
        internal static string _657ddd35_4c95_46d9_b787_4cc0f4d5a248 {
            get {
                return ResourceManager.GetString("657ddd35-4c95-46d9-b787-4cc0f4d5a248", resourceCulture);
            }
        }
        
        internal static string _6588fee7_6d12_4087_9592_ee637197d037 {
            get {
                return ResourceManager.GetString("6588fee7-6d12-4087-9592-ee637197d037", resourceCulture);
            }
        }
        
        internal static string _6592c839_9ac6_4a99_a9e1_d2e2f56edee9 {
            get {
                return ResourceManager.GetString("6592c839-9ac6-4a99-a9e1-d2e2f56edee9", resourceCulture);
            }
        }
        
        internal static string _6593ed77_3f2b_4d13_a296_eddcc73752a4 {
            get {
                return ResourceManager.GetString("6593ed77-3f2b-4d13-a296-eddcc73752a4", resourceCulture);
            }
        }
        
        internal static string _65a683aa_4c85_4661_a8eb_1ac46455c942 {
            get {
                return ResourceManager.GetString("65a683aa-4c85-4661-a8eb-1ac46455c942", resourceCulture);
            }
        }
        
        internal static string _65a9c175_0937_4105_b39a_af5208e62c0e {
            get {
                return ResourceManager.GetString("65a9c175-0937-4105-b39a-af5208e62c0e", resourceCulture);
            }
        }
        
        internal static string _65b4c899_0d07_4b26_b952_53044ebabf9d {
            get {
                return ResourceManager.GetString("65b4c899-0d07-4b26-b952-53044ebabf9d", resourceCulture);
            }
        }
        
        internal static string _65b54620_2e72_4b62_abdf_88d85072302e {
            get {
                return ResourceManager.GetString("65b54620-2e72-4b62-abdf-88d85072302e", resourceCulture);
            }
        }
        
        internal static string _65b5dc8b_4517_4f92_b0cd_251c9ac9c577 {
            get {
                return ResourceManager.GetString("65b5dc8b-4517-4f92-b0cd-251c9ac9c577", resourceCulture);
            }
        }
        
        internal static string _65b5e324_724c_43fe_b745_51971c7d00c9 {
            get {
                return ResourceManager.GetString("65b5e324-724c-43fe-b745-51971c7d00c9", resourceCulture);
            }
        }
        
        internal static string _65c51419_0da5_4fcd_a098_6d9f25d748ef {
            get {
                return ResourceManager.GetString("65c51419-0da5-4fcd-a098-6d9f25d748ef", resourceCulture);
            }
        }
        
        internal static string _65c64ddf_3769_4deb_94ff_2419380d83c3 {
            get {
                return ResourceManager.GetString("65c64ddf-3769-4deb-94ff-2419380d83c3", resourceCulture);
            }
        }
        
        internal static string _65dc4723_8cce_4a1c_b424_646464036a7f {
            get {
                return ResourceManager.GetString("65dc4723-8cce-4a1c-b424-646464036a7f", resourceCulture);
            }
        }
        
        internal static string _65deaa09_26e1_49ed_9ad7_3ae274b5a7e6 {
            get {
                return ResourceManager.GetString("65deaa09-26e1-49ed-9ad7-3ae274b5a7e6", resourceCulture);
            }
        }
        
        internal static string _65e318f1_81c1_4027_8777_2c5b9da54566 {
            get {
                return ResourceManager.GetString("65e318f1-81c1-4027-8777-2c5b9da54566", resourceCulture);
            }
        }
        
        internal static string _65ea6e02_f620_4583_af3f_7663b6f397df {
            get {
                return ResourceManager.GetString("65ea6e02-f620-4583-af3f-7663b6f397df", resourceCulture);
            }
        }
        
        internal static string _65ebae46_b302_49a9_875e_599c434f5071 {
            get {
                return ResourceManager.GetString("65ebae46-b302-49a9-875e-599c434f5071", resourceCulture);
            }
        }
        
        internal static string _65f03771_fb83_41f8_84f5_876bbae974ce {
            get {
                return ResourceManager.GetString("65f03771-fb83-41f8-84f5-876bbae974ce", resourceCulture);
            }
        }
        
        internal static string _65f3b17b_a7f6_492c_a548_50f4a9f03674 {
            get {
                return ResourceManager.GetString("65f3b17b-a7f6-492c-a548-50f4a9f03674", resourceCulture);
            }
        }
        
        internal static string _65f5a1ea_bf52_4e9d_aac2_4f2b7e47646a {
            get {
                return ResourceManager.GetString("65f5a1ea-bf52-4e9d-aac2-4f2b7e47646a", resourceCulture);
            }
        }
        
        internal static string _6607c051_d895_481e_aab0_c755e9f965f2 {
            get {
                return ResourceManager.GetString("6607c051-d895-481e-aab0-c755e9f965f2", resourceCulture);
            }
        }
        
        internal static string _660afec2_7378_4aa3_9f7b_919596dc424a {
            get {
                return ResourceManager.GetString("660afec2-7378-4aa3-9f7b-919596dc424a", resourceCulture);
            }
        }
        
        internal static string _66245b3e_5043_4ebd_8883_837e279b2882 {
            get {
                return ResourceManager.GetString("66245b3e-5043-4ebd-8883-837e279b2882", resourceCulture);
            }
        }
        
        internal static string _66416933_6213_4765_a81f_103fd4724519 {
            get {
                return ResourceManager.GetString("66416933-6213-4765-a81f-103fd4724519", resourceCulture);
            }
        }
        
        internal static string _6643a164_a6d9_4531_8ff3_83451b33f484 {
            get {
                return ResourceManager.GetString("6643a164-a6d9-4531-8ff3-83451b33f484", resourceCulture);
            }
        }
        
        internal static string _666663b5_bffc_4fdc_99c8_f928bf136bf4 {
            get {
                return ResourceManager.GetString("666663b5-bffc-4fdc-99c8-f928bf136bf4", resourceCulture);
            }
        }
        
        internal static string _66689917_de15_43f5_88ad_1ad286302b85 {
            get {
                return ResourceManager.GetString("66689917-de15-43f5-88ad-1ad286302b85", resourceCulture);
            }
        }
        
        internal static string _667270eb_1d13_405d_983c_d41bb7239662 {
            get {
                return ResourceManager.GetString("667270eb-1d13-405d-983c-d41bb7239662", resourceCulture);
            }
        }
        
        internal static string _6692eb68_1ec7_4f27_9746_b5bef3e9a393 {
            get {
                return ResourceManager.GetString("6692eb68-1ec7-4f27-9746-b5bef3e9a393", resourceCulture);
            }
        }
        
        internal static string _66982785_8b51_4f1e_a5a4_02d9513ecb92 {
            get {
                return ResourceManager.GetString("66982785-8b51-4f1e-a5a4-02d9513ecb92", resourceCulture);
            }
        }
        
        internal static string _669a1149_d2d5_4226_b0af_7365fa82ba84 {
            get {
                return ResourceManager.GetString("669a1149-d2d5-4226-b0af-7365fa82ba84", resourceCulture);
            }
        }
        
        internal static string _66a11ffb_d29e_4ea3_9458_452abdb10253 {
            get {
                return ResourceManager.GetString("66a11ffb-d29e-4ea3-9458-452abdb10253", resourceCulture);
            }
        }
        
        internal static string _66a2ff96_94b7_4d14_94db_4b43ea5cc0c3 {
            get {
                return ResourceManager.GetString("66a2ff96-94b7-4d14-94db-4b43ea5cc0c3", resourceCulture);
            }
        }
        
        internal static string _66a63b01_b1c4_46e7_ba0f_bbd630803a75 {
            get {
                return ResourceManager.GetString("66a63b01-b1c4-46e7-ba0f-bbd630803a75", resourceCulture);
            }
        }
        
        internal static string _66b1758b_8f76_4579_a690_803e39225bec {
            get {
                return ResourceManager.GetString("66b1758b-8f76-4579-a690-803e39225bec", resourceCulture);
            }
        }
        
        internal static string _66b26584_d17e_4505_9f76_df6aaf3efd76 {
            get {
                return ResourceManager.GetString("66b26584-d17e-4505-9f76-df6aaf3efd76", resourceCulture);
            }
        }
        
        internal static string _66b3d685_cb0b_4514_8c5a_f15f3c8c662b {
            get {
                return ResourceManager.GetString("66b3d685-cb0b-4514-8c5a-f15f3c8c662b", resourceCulture);
            }
        }
        
        internal static string _66c4d9f3_5298_465f_a6db_ad5dd497ed12 {
            get {
                return ResourceManager.GetString("66c4d9f3-5298-465f-a6db-ad5dd497ed12", resourceCulture);
            }
        }
        
        internal static string _66d83e27_d785_4b19_8af3_6288d30a1654 {
            get {
                return ResourceManager.GetString("66d83e27-d785-4b19-8af3-6288d30a1654", resourceCulture);
            }
        }
        
        internal static string _66dcf813_052e_40d7_9abc_8f4d9796fe23 {
            get {
                return ResourceManager.GetString("66dcf813-052e-40d7-9abc-8f4d9796fe23", resourceCulture);
            }
        }
    }
}
