using Solvorio.Common;

namespace Solvorio.AccessControl
{
    internal partial class AlsanoUID
    {
        internal static string d8fbd5fb_2529_4445_9621_b5d7a781df7b
        {
            get
            {
                return ResourceManager.GetString("d8fbd5fb-2529-4445-9621-b5d7a781df7b", resourceCulture);
            }
        }

        internal static string d8fcaa2b_4494_4efd_8ba0_e73a996e4527
        {
            get
            {
                return ResourceManager.GetString("d8fcaa2b-4494-4efd-8ba0-e73a996e4527", resourceCulture);
            }
        }

        internal static string d9054e43_74d5_40b7_abaa_028ea2eb5590
        {
            get
            {
                return ResourceManager.GetString("d9054e43-74d5-40b7-abaa-028ea2eb5590", resourceCulture);
            }
        }

        internal static string d905e95a_479e_418f_b0f2_b2346b909902
        {
            get
            {
                return ResourceManager.GetString("d905e95a-479e-418f-b0f2-b2346b909902", resourceCulture);
            }
        }

        internal static string d90964b0_64e1_4ffe_90f1_c4ca9f92a08d
        {
            get
            {
                return ResourceManager.GetString("d90964b0-64e1-4ffe-90f1-c4ca9f92a08d", resourceCulture);
            }
        }

        internal static string d90aebb5_c117_4529_bd19_9f6cf2459896
        {
            get
            {
                return ResourceManager.GetString("d90aebb5-c117-4529-bd19-9f6cf2459896", resourceCulture);
            }
        }

        internal static string d90bf437_c598_4422_9c18_71e06373cc95
        {
            get
            {
                return ResourceManager.GetString("d90bf437-c598-4422-9c18-71e06373cc95", resourceCulture);
            }
        }

        internal static string d919f924_7226_4a0e_b88d_c80a32684238
        {
            get
            {
                return ResourceManager.GetString("d919f924-7226-4a0e-b88d-c80a32684238", resourceCulture);
            }
        }

        internal static string d9236f47_6968_4df4_b5a5_45a9c8443df0
        {
            get
            {
                return ResourceManager.GetString("d9236f47-6968-4df4-b5a5-45a9c8443df0", resourceCulture);
            }
        }

        internal static string d9466e88_f065_4608_b47b_8906945022f3
        {
            get
            {
                return ResourceManager.GetString("d9466e88-f065-4608-b47b-8906945022f3", resourceCulture);
            }
        }

        internal static string d94d3fa3_729d_49bb_be84_0c5968c5b9a0
        {
            get
            {
                return ResourceManager.GetString("d94d3fa3-729d-49bb-be84-0c5968c5b9a0", resourceCulture);
            }
        }

        internal static string d94e0367_4bc1_4df8_9e6a_71bd70347454
        {
            get
            {
                return ResourceManager.GetString("d94e0367-4bc1-4df8-9e6a-71bd70347454", resourceCulture);
            }
        }

        internal static string d9512875_3a32_48c8_8b20_6a7529420f30
        {
            get
            {
                return ResourceManager.GetString("d9512875-3a32-48c8-8b20-6a7529420f30", resourceCulture);
            }
        }

        internal static string d95e9a56_1b79_454d_a594_399d8acca3b6
        {
            get
            {
                return ResourceManager.GetString("d95e9a56-1b79-454d-a594-399d8acca3b6", resourceCulture);
            }
        }

        internal static string d961058c_ede3_4f71_b11c_a27036fe9626
        {
            get
            {
                return ResourceManager.GetString("d961058c-ede3-4f71-b11c-a27036fe9626", resourceCulture);
            }
        }

        internal static string d9639a39_0b72_46fe_950f_9058a0db219c
        {
            get
            {
                return ResourceManager.GetString("d9639a39-0b72-46fe-950f-9058a0db219c", resourceCulture);
            }
        }

        internal static string d965a433_f653_44e7_85be_f62444d853d4
        {
            get
            {
                return ResourceManager.GetString("d965a433-f653-44e7-85be-f62444d853d4", resourceCulture);
            }
        }

        internal static string d96bdfeb_958c_4e6e_9e28_8aa2013a38b4
        {
            get
            {
                return ResourceManager.GetString("d96bdfeb-958c-4e6e-9e28-8aa2013a38b4", resourceCulture);
            }
        }

        internal static string d96c2869_6f9c_47f8_960f_757be16c3cac
        {
            get
            {
                return ResourceManager.GetString("d96c2869-6f9c-47f8-960f-757be16c3cac", resourceCulture);
            }
        }

        internal static string d97432a8_953c_4d8a_9f24_002c048ee804
        {
            get
            {
                return ResourceManager.GetString("d97432a8-953c-4d8a-9f24-002c048ee804", resourceCulture);
            }
        }

        internal static string d978ad2e_bc8c_4c46_880c_10b5f50ed20b
        {
            get
            {
                return ResourceManager.GetString("d978ad2e-bc8c-4c46-880c-10b5f50ed20b", resourceCulture);
            }
        }

        internal static string d9816c89_7a69_438d_9644_d8ebdfd2c9b1
        {
            get
            {
                return ResourceManager.GetString("d9816c89-7a69-438d-9644-d8ebdfd2c9b1", resourceCulture);
            }
        }

        internal static string d8f497cb_4cb5_40fe_bee2_106900628d76
        {
            get
            {
                return ResourceManager.GetString("d8f497cb-4cb5-40fe-bee2-106900628d76", resourceCulture);
            }
        }

        internal static string d988b2a1_2df7_46d0_95ca_37aa35f26e0e
        {
            get
            {
                return ResourceManager.GetString("d988b2a1-2df7-46d0-95ca-37aa35f26e0e", resourceCulture);
            }
        }

        internal static string d989a051_e3be_481e_aff5_daa4d197b0a4
        {
            get
            {
                return ResourceManager.GetString("d989a051-e3be-481e-aff5-daa4d197b0a4", resourceCulture);
            }
        }

        internal static string d990d6d5_a4c2_40a8_bc61_979c4c82f8c3
        {
            get
            {
                return ResourceManager.GetString("d990d6d5-a4c2-40a8-bc61-979c4c82f8c3", resourceCulture);
            }
        }

        internal static string d99686dc_4cb3_46d9_922f_4e1f1abcdf17
        {
            get
            {
                return ResourceManager.GetString("d99686dc-4cb3-46d9-922f-4e1f1abcdf17", resourceCulture);
            }
        }

        internal static string d99c9e0b_3e06_44cf_8ae4_9ab7637c96a9
        {
            get
            {
                return ResourceManager.GetString("d99c9e0b-3e06-44cf-8ae4-9ab7637c96a9", resourceCulture);
            }
        }

        internal static string d9ad59ee_4951_4335_8907_e5c664e242d3
        {
            get
            {
                return ResourceManager.GetString("d9ad59ee-4951-4335-8907-e5c664e242d3", resourceCulture);
            }
        }

        internal static string d9ad69bd_2c5a_485e_a611_a2910f942bf1
        {
            get
            {
                return ResourceManager.GetString("d9ad69bd-2c5a-485e-a611-a2910f942bf1", resourceCulture);
            }
        }

        internal static string d9bd59aa_57ca_4345_88b1_97c182e476c7
        {
            get
            {
                return ResourceManager.GetString("d9bd59aa-57ca-4345-88b1-97c182e476c7", resourceCulture);
            }
        }

        internal static string d9cb102d_842e_4c8a_8fb8_45d674711e3a
        {
            get
            {
                return ResourceManager.GetString("d9cb102d-842e-4c8a-8fb8-45d674711e3a", resourceCulture);
            }
        }

        internal static string d9d1b80c_2bfd_4eb3_a0e3_e2e741b89d8e
        {
            get
            {
                return ResourceManager.GetString("d9d1b80c-2bfd-4eb3-a0e3-e2e741b89d8e", resourceCulture);
            }
        }

        internal static string d9d1e01a_4430_49f4_9157_b0fdf34fb104
        {
            get
            {
                return ResourceManager.GetString("d9d1e01a-4430-49f4-9157-b0fdf34fb104", resourceCulture);
            }
        }

        internal static string d9d27eec_1b6d_4331_9b24_47b3bbaea888
        {
            get
            {
                return ResourceManager.GetString("d9d27eec-1b6d-4331-9b24-47b3bbaea888", resourceCulture);
            }
        }

        internal static string d9d459d1_f4b5_4f58_bc16_d2d1f0424349
        {
            get
            {
                return ResourceManager.GetString("d9d459d1-f4b5-4f58-bc16-d2d1f0424349", resourceCulture);
            }
        }

        internal static string d9d62d92_d440_4003_96d2_62ee92d9d760
        {
            get
            {
                return ResourceManager.GetString("d9d62d92-d440-4003-96d2-62ee92d9d760", resourceCulture);
            }
        }

        internal static string d9dc4c5e_242e_4421_86cf_05fc282e09d1
        {
            get
            {
                return ResourceManager.GetString("d9dc4c5e-242e-4421-86cf-05fc282e09d1", resourceCulture);
            }
        }

        internal static string d9dcef06_c3a3_4d16_a967_5f71ff6ce2cf
        {
            get
            {
                return ResourceManager.GetString("d9dcef06-c3a3-4d16-a967-5f71ff6ce2cf", resourceCulture);
            }
        }

        internal static string d9e2bcd4_b452_4f3d_91b4_5c85bc81bcd1
        {
            get
            {
                return ResourceManager.GetString("d9e2bcd4-b452-4f3d-91b4-5c85bc81bcd1", resourceCulture);
            }
        }

        internal static string d9e9eac6_a010_4484_8428_408d1d58ade8
        {
            get
            {
                return ResourceManager.GetString("d9e9eac6-a010-4484-8428-408d1d58ade8", resourceCulture);
            }
        }

        internal static string d9f830f2_f55f_4aa6_8692_9e70323d617d
        {
            get
            {
                return ResourceManager.GetString("d9f830f2-f55f-4aa6-8692-9e70323d617d", resourceCulture);
            }
        }

        internal static string d9ff5bc3_5ae2_41ce_811c_de315d211e37
        {
            get
            {
                return ResourceManager.GetString("d9ff5bc3-5ae2-41ce-811c-de315d211e37", resourceCulture);
            }
        }

        internal static string da001574_f12f_4d2f_8f0f_8cbfc9f3647a
        {
            get
            {
                return ResourceManager.GetString("da001574-f12f-4d2f-8f0f-8cbfc9f3647a", resourceCulture);
            }
        }

        internal static string da04b8c1_872b_4cec_84a7_f6c23ecf022a
        {
            get
            {
                return ResourceManager.GetString("da04b8c1-872b-4cec-84a7-f6c23ecf022a", resourceCulture);
            }
        }

        internal static string da0946d6_d3fd_4089_908d_53370279ae81
        {
            get
            {
                return ResourceManager.GetString("da0946d6-d3fd-4089-908d-53370279ae81", resourceCulture);
            }
        }

        internal static string da16f03a_682d_49f6_954d_4d25fbe79154
        {
            get
            {
                return ResourceManager.GetString("da16f03a-682d-49f6-954d-4d25fbe79154", resourceCulture);
            }
        }

        internal static string da181177_d809_45ba_bcbb_fd55e25bc591
        {
            get
            {
                return ResourceManager.GetString("da181177-d809-45ba-bcbb-fd55e25bc591", resourceCulture);
            }
        }

        internal static string da1bc1c5_5264_4c95_aac1_474823890c78
        {
            get
            {
                return ResourceManager.GetString("da1bc1c5-5264-4c95-aac1-474823890c78", resourceCulture);
            }
        }

        internal static string da219c1f_8fce_46ad_ada1_0465f9f500e8
        {
            get
            {
                return ResourceManager.GetString("da219c1f-8fce-46ad-ada1-0465f9f500e8", resourceCulture);
            }
        }

        internal static string da2d0fb3_05cb_4a68_bdb0_e73513894a83
        {
            get
            {
                return ResourceManager.GetString("da2d0fb3-05cb-4a68-bdb0-e73513894a83", resourceCulture);
            }
        }

        internal static string da2deccd_d7a6_4d78_bcf2_5dec49af0722
        {
            get
            {
                return ResourceManager.GetString("da2deccd-d7a6-4d78-bcf2-5dec49af0722", resourceCulture);
            }
        }

        internal static string da31ca36_3f27_474e_b731_698bf6b9bbff
        {
            get
            {
                return ResourceManager.GetString("da31ca36-3f27-474e-b731-698bf6b9bbff", resourceCulture);
            }
        }

        internal static string da3d4637_9816_4021_a41d_9de0e462f4b6
        {
            get
            {
                return ResourceManager.GetString("da3d4637-9816-4021-a41d-9de0e462f4b6", resourceCulture);
            }
        }

        internal static string da3fc9c7_32b4_48a6_b8e5_fe4e6126d091
        {
            get
            {
                return ResourceManager.GetString("da3fc9c7-32b4-48a6-b8e5-fe4e6126d091", resourceCulture);
            }
        }

        internal static string da487d4b_4d05_4fa3_95f2_081dca52e7dc
        {
            get
            {
                return ResourceManager.GetString("da487d4b-4d05-4fa3-95f2-081dca52e7dc", resourceCulture);
            }
        }

        internal static string da505681_7fdc_4428_b396_602af4c42dc0
        {
            get
            {
                return ResourceManager.GetString("da505681-7fdc-4428-b396-602af4c42dc0", resourceCulture);
            }
        }

        internal static string da550639_18cb_49af_a1a7_d673910594c7
        {
            get
            {
                return ResourceManager.GetString("da550639-18cb-49af-a1a7-d673910594c7", resourceCulture);
            }
        }

        internal static string da5990c0_dbf5_4187_82ef_95ad957df502
        {
            get
            {
                return ResourceManager.GetString("da5990c0-dbf5-4187-82ef-95ad957df502", resourceCulture);
            }
        }

        internal static string da5abfea_ca89_4c94_a315_f5a4705bc869
        {
            get
            {
                return ResourceManager.GetString("da5abfea-ca89-4c94-a315-f5a4705bc869", resourceCulture);
            }
        }

        internal static string da6b0cd2_a316_4e27_aac5_bebd141267b7
        {
            get
            {
                return ResourceManager.GetString("da6b0cd2-a316-4e27-aac5-bebd141267b7", resourceCulture);
            }
        }

        internal static string da6bc40a_aac6_4609_ba30_e54a21c3b185
        {
            get
            {
                return ResourceManager.GetString("da6bc40a-aac6-4609-ba30-e54a21c3b185", resourceCulture);
            }
        }

        internal static string da7bcbf7_e13b_41cb_b7c7_ddaabeac9e64
        {
            get
            {
                return ResourceManager.GetString("da7bcbf7-e13b-41cb-b7c7-ddaabeac9e64", resourceCulture);
            }
        }

        internal static string da82d2dc_5ba5_45d0_8a71_4d66121d7c2e
        {
            get
            {
                return ResourceManager.GetString("da82d2dc-5ba5-45d0-8a71-4d66121d7c2e", resourceCulture);
            }
        }

        internal static string da899a89_205f_426f_a34d_09a6023fc252
        {
            get
            {
                return ResourceManager.GetString("da899a89-205f-426f-a34d-09a6023fc252", resourceCulture);
            }
        }

        internal static string da8cea44_649a_4868_a877_530a12869312
        {
            get
            {
                return ResourceManager.GetString("da8cea44-649a-4868-a877-530a12869312", resourceCulture);
            }
        }

        internal static string da8d01a5_608e_46c6_905c_c291fe77b37e
        {
            get
            {
                return ResourceManager.GetString("da8d01a5-608e-46c6-905c-c291fe77b37e", resourceCulture);
            }
        }

        internal static string da8d3001_7a78_429f_b93d_86c76672ee04
        {
            get
            {
                return ResourceManager.GetString("da8d3001-7a78-429f-b93d-86c76672ee04", resourceCulture);
            }
        }

        internal static string da8d9bc8_6d40_4cc8_80b9_4b65e18af1cd
        {
            get
            {
                return ResourceManager.GetString("da8d9bc8-6d40-4cc8-80b9-4b65e18af1cd", resourceCulture);
            }
        }

        internal static string daa07684_6c10_459a_9612_b7875c1370a7
        {
            get
            {
                return ResourceManager.GetString("daa07684-6c10-459a-9612-b7875c1370a7", resourceCulture);
            }
        }

        internal static string dab62755_adaa_4255_bb9a_7009bf8f18cb
        {
            get
            {
                return ResourceManager.GetString("dab62755-adaa-4255-bb9a-7009bf8f18cb", resourceCulture);
            }
        }

        internal static string dabab9d7_0306_4195_bb1d_afccc77395fc
        {
            get
            {
                return ResourceManager.GetString("dabab9d7-0306-4195-bb1d-afccc77395fc", resourceCulture);
            }
        }

        internal static string dabcef50_9f37_490e_8eaf_0ebf0a659fec
        {
            get
            {
                return ResourceManager.GetString("dabcef50-9f37-490e-8eaf-0ebf0a659fec", resourceCulture);
            }
        }

        internal static string dabfd7b6_bcf5_41bb_8f58_58e34eac5d26
        {
            get
            {
                return ResourceManager.GetString("dabfd7b6-bcf5-41bb-8f58-58e34eac5d26", resourceCulture);
            }
        }

        internal static string dac078ba_161e_4308_b13d_7e34b7a326af
        {
            get
            {
                return ResourceManager.GetString("dac078ba-161e-4308-b13d-7e34b7a326af", resourceCulture);
            }
        }

        internal static string dac41f2b_d6ec_445c_9b8f_38fef662eb44
        {
            get
            {
                return ResourceManager.GetString("dac41f2b-d6ec-445c-9b8f-38fef662eb44", resourceCulture);
            }
        }

        internal static string dac941cc_8851_46f7_af4e_494c2bd9f5ed
        {
            get
            {
                return ResourceManager.GetString("dac941cc-8851-46f7-af4e-494c2bd9f5ed", resourceCulture);
            }
        }

        internal static string daca9f59_81d6_4b2c_8f52_474f0864acaf
        {
            get
            {
                return ResourceManager.GetString("daca9f59-81d6-4b2c-8f52-474f0864acaf", resourceCulture);
            }
        }

        internal static string dad5667e_ca5e_4035_9997_bca6df53a260
        {
            get
            {
                return ResourceManager.GetString("dad5667e-ca5e-4035-9997-bca6df53a260", resourceCulture);
            }
        }

        internal static string dae38f0a_626d_4585_91ae_6c2f8ef53a3b
        {
            get
            {
                return ResourceManager.GetString("dae38f0a-626d-4585-91ae-6c2f8ef53a3b", resourceCulture);
            }
        }

        internal static string daf14641_d230_4ae5_a19e_7deabf082dc5
        {
            get
            {
                return ResourceManager.GetString("daf14641-d230-4ae5-a19e-7deabf082dc5", resourceCulture);
            }
        }

        internal static string dafcedd1_7419_4bab_9584_8352e876694f
        {
            get
            {
                return ResourceManager.GetString("dafcedd1-7419-4bab-9584-8352e876694f", resourceCulture);
            }
        }

        internal static string dafd8565_e7d0_4804_9ab8_54f2df71538d
        {
            get
            {
                return ResourceManager.GetString("dafd8565-e7d0-4804-9ab8-54f2df71538d", resourceCulture);
            }
        }

        internal static string dafe19e8_98b5_4a89_8fb9_397d208ce74c
        {
            get
            {
                return ResourceManager.GetString("dafe19e8-98b5-4a89-8fb9-397d208ce74c", resourceCulture);
            }
        }

        internal static string d8f894bf_2a97_40f2_b34b_d8d3f930684f
        {
            get
            {
                return ResourceManager.GetString("d8f894bf-2a97-40f2-b34b-d8d3f930684f", resourceCulture);
            }
        }

        internal static string db02b7ac_6100_408a_afbe_894c8af21f95
        {
            get
            {
                return ResourceManager.GetString("db02b7ac-6100-408a-afbe-894c8af21f95", resourceCulture);
            }
        }

        internal static string db0420bf_f2c8_4ced_a949_5515ea16ee83
        {
            get
            {
                return ResourceManager.GetString("db0420bf-f2c8-4ced-a949-5515ea16ee83", resourceCulture);
            }
        }

        internal static string db0aa725_ff6f_427f_b95b_bf6c3a43bc8d
        {
            get
            {
                return ResourceManager.GetString("db0aa725-ff6f-427f-b95b-bf6c3a43bc8d", resourceCulture);
            }
        }

        internal static string db171ba5_2cf1_4394_8db2_9f8889870c0a
        {
            get
            {
                return ResourceManager.GetString("db171ba5-2cf1-4394-8db2-9f8889870c0a", resourceCulture);
            }
        }

        internal static string db27f790_0d9d_497f_9919_fc7377e760ab
        {
            get
            {
                return ResourceManager.GetString("db27f790-0d9d-497f-9919-fc7377e760ab", resourceCulture);
            }
        }

        internal static string db2b30b9_3ef0_4a63_a904_5311fca8d277
        {
            get
            {
                return ResourceManager.GetString("db2b30b9-3ef0-4a63-a904-5311fca8d277", resourceCulture);
            }
        }

        internal static string db2ddc95_e050_4f89_ba9f_d55590dcc38f
        {
            get
            {
                return ResourceManager.GetString("db2ddc95-e050-4f89-ba9f-d55590dcc38f", resourceCulture);
            }
        }

        internal static string db3b7c9d_4974_40fa_a938_da3d9767b958
        {
            get
            {
                return ResourceManager.GetString("db3b7c9d-4974-40fa-a938-da3d9767b958", resourceCulture);
            }
        }

        internal static string db3c2317_b4b2_46b5_80bd_20ed48015735
        {
            get
            {
                return ResourceManager.GetString("db3c2317-b4b2-46b5-80bd-20ed48015735", resourceCulture);
            }
        }

        internal static string db45fed9_bf67_447f_a964_cf7e4cc8a1f1
        {
            get
            {
                return ResourceManager.GetString("db45fed9-bf67-447f-a964-cf7e4cc8a1f1", resourceCulture);
            }
        }

        internal static string db53886f_e189_4280_9080_9fe95b13dbf2
        {
            get
            {
                return ResourceManager.GetString("db53886f-e189-4280-9080-9fe95b13dbf2", resourceCulture);
            }
        }

        internal static string db56cf35_bf9c_435d_801e_4c60a78ea166
        {
            get
            {
                return ResourceManager.GetString("db56cf35-bf9c-435d-801e-4c60a78ea166", resourceCulture);
            }
        }

        internal static string db66fd56_1068_4f51_849f_f310d4f76139
        {
            get
            {
                return ResourceManager.GetString("db66fd56-1068-4f51-849f-f310d4f76139", resourceCulture);
            }
        }

        internal static string db68878b_0db7_4093_8510_d06c52eac510
        {
            get
            {
                return ResourceManager.GetString("db68878b-0db7-4093-8510-d06c52eac510", resourceCulture);
            }
        }

        internal static string db709a84_23e5_4302_ada2_2f6dd29ca035
        {
            get
            {
                return ResourceManager.GetString("db709a84-23e5-4302-ada2-2f6dd29ca035", resourceCulture);
            }
        }

        internal static string db76771b_8bd7_4444_8470_a07b214f8cca
        {
            get
            {
                return ResourceManager.GetString("db76771b-8bd7-4444-8470-a07b214f8cca", resourceCulture);
            }
        }

        internal static string db8903ab_bb49_41ca_bc2d_dda69605d280
        {
            get
            {
                return ResourceManager.GetString("db8903ab-bb49-41ca-bc2d-dda69605d280", resourceCulture);
            }
        }

        internal static string db8f05ba_d503_480f_84e9_b360290dbce9
        {
            get
            {
                return ResourceManager.GetString("db8f05ba-d503-480f-84e9-b360290dbce9", resourceCulture);
            }
        }

        internal static string db92a806_588d_47fa_8f5d_a1626324d732
        {
            get
            {
                return ResourceManager.GetString("db92a806-588d-47fa-8f5d-a1626324d732", resourceCulture);
            }
        }

        internal static string db9f77f6_cebc_4eef_bc5e_e4f96193e3be
        {
            get
            {
                return ResourceManager.GetString("db9f77f6-cebc-4eef-bc5e-e4f96193e3be", resourceCulture);
            }
        }

        internal static string dba083ee_8f4c_4a68_a5fa_b528b8b2b7d3
        {
            get
            {
                return ResourceManager.GetString("dba083ee-8f4c-4a68-a5fa-b528b8b2b7d3", resourceCulture);
            }
        }

        internal static string dbab51fd_2127_47ff_836a_3f67b2ff5802
        {
            get
            {
                return ResourceManager.GetString("dbab51fd-2127-47ff-836a-3f67b2ff5802", resourceCulture);
            }
        }

        internal static string dbb4df35_8433_4ec7_a2a5_9a4f1f2972d7
        {
            get
            {
                return ResourceManager.GetString("dbb4df35-8433-4ec7-a2a5-9a4f1f2972d7", resourceCulture);
            }
        }

        internal static string dbb55c29_9ff7_4045_885c_c2e04bd4396f
        {
            get
            {
                return ResourceManager.GetString("dbb55c29-9ff7-4045-885c-c2e04bd4396f", resourceCulture);
            }
        }

        internal static string dbb60614_ffe4_4c37_848d_0affd051baab
        {
            get
            {
                return ResourceManager.GetString("dbb60614-ffe4-4c37-848d-0affd051baab", resourceCulture);
            }
        }

        internal static string dbb641de_8a43_4374_98cf_b93ea86e0ae7
        {
            get
            {
                return ResourceManager.GetString("dbb641de-8a43-4374-98cf-b93ea86e0ae7", resourceCulture);
            }
        }

        internal static string dbb7db11_d332_4c02_959b_21ca80298937
        {
            get
            {
                return ResourceManager.GetString("dbb7db11-d332-4c02-959b-21ca80298937", resourceCulture);
            }
        }

        internal static string dbcedb35_c276_4e96_9e4e_707348b94822
        {
            get
            {
                return ResourceManager.GetString("dbcedb35-c276-4e96-9e4e-707348b94822", resourceCulture);
            }
        }

        internal static string dbcf8a27_4648_4d87_898c_7e57d8eb04dd
        {
            get
            {
                return ResourceManager.GetString("dbcf8a27-4648-4d87-898c-7e57d8eb04dd", resourceCulture);
            }
        }

        internal static string dbd078bc_b6bd_4188_815d_bd623ff1a562
        {
            get
            {
                return ResourceManager.GetString("dbd078bc-b6bd-4188-815d-bd623ff1a562", resourceCulture);
            }
        }

        internal static string dbd3a5df_9ad6_4d52_9b9f_ee407061ba5a
        {
            get
            {
                return ResourceManager.GetString("dbd3a5df-9ad6-4d52-9b9f-ee407061ba5a", resourceCulture);
            }
        }

        internal static string dbd3cb30_f901_40e3_9af5_eb9f30bc3d1b
        {
            get
            {
                return ResourceManager.GetString("dbd3cb30-f901-40e3-9af5-eb9f30bc3d1b", resourceCulture);
            }
        }

        internal static string dbeb6b77_2f21_4f21_acee_3e0af155957a
        {
            get
            {
                return ResourceManager.GetString("dbeb6b77-2f21-4f21-acee-3e0af155957a", resourceCulture);
            }
        }

        internal static string dbecc305_29fa_42de_8f7c_32f31cb8359e
        {
            get
            {
                return ResourceManager.GetString("dbecc305-29fa-42de-8f7c-32f31cb8359e", resourceCulture);
            }
        }

        internal static string dbf2f045_594b_4d49_b023_90236f291eb4
        {
            get
            {
                return ResourceManager.GetString("dbf2f045-594b-4d49-b023-90236f291eb4", resourceCulture);
            }
        }

        internal static string dbfbdadf_0dbf_40bc_b6ce_c4e3448e7e0d
        {
            get
            {
                return ResourceManager.GetString("dbfbdadf-0dbf-40bc-b6ce-c4e3448e7e0d", resourceCulture);
            }
        }

        internal static string dbfccfb2_9ab2_4b2d_b154_4b33c572c373
        {
            get
            {
                return ResourceManager.GetString("dbfccfb2-9ab2-4b2d-b154-4b33c572c373", resourceCulture);
            }
        }

        internal static string dc01a02a_d0db_4aa5_9bac_7ca7b954aa9f
        {
            get
            {
                return ResourceManager.GetString("dc01a02a-d0db-4aa5-9bac-7ca7b954aa9f", resourceCulture);
            }
        }

        internal static string dc021569_5cb4_4858_bc2c_9f62073f45d2
        {
            get
            {
                return ResourceManager.GetString("dc021569-5cb4-4858-bc2c-9f62073f45d2", resourceCulture);
            }
        }

        internal static string dc089000_7087_4e52_b48e_160059cf154c
        {
            get
            {
                return ResourceManager.GetString("dc089000-7087-4e52-b48e-160059cf154c", resourceCulture);
            }
        }

        internal static string dc0db5e0_964e_4e21_9c3b_3780c60ab9b1
        {
            get
            {
                return ResourceManager.GetString("dc0db5e0-964e-4e21-9c3b-3780c60ab9b1", resourceCulture);
            }
        }

        internal static string dc0ebcbe_eb33_4cb1_9b30_bb5dcf2b4ff5
        {
            get
            {
                return ResourceManager.GetString("dc0ebcbe-eb33-4cb1-9b30-bb5dcf2b4ff5", resourceCulture);
            }
        }

        internal static string dc14e235_26df_4aaa_83d8_8e701478e709
        {
            get
            {
                return ResourceManager.GetString("dc14e235-26df-4aaa-83d8-8e701478e709", resourceCulture);
            }
        }

        internal static string dc1c1dc5_a61b_42a5_b854_e67fc7467af2
        {
            get
            {
                return ResourceManager.GetString("dc1c1dc5-a61b-42a5-b854-e67fc7467af2", resourceCulture);
            }
        }

        internal static string dc1d2c80_3639_42fe_9a43_46389bb5bccc
        {
            get
            {
                return ResourceManager.GetString("dc1d2c80-3639-42fe-9a43-46389bb5bccc", resourceCulture);
            }
        }

        internal static string dc28cef3_5d35_4345_96d1_f28ac1a25787
        {
            get
            {
                return ResourceManager.GetString("dc28cef3-5d35-4345-96d1-f28ac1a25787", resourceCulture);
            }
        }

        internal static string dc2a95d3_24a3_4be3_99c3_292f295d6512
        {
            get
            {
                return ResourceManager.GetString("dc2a95d3-24a3-4be3-99c3-292f295d6512", resourceCulture);
            }
        }

        internal static string dc2aca8a_d00c_40ba_b2e8_383bae98784b
        {
            get
            {
                return ResourceManager.GetString("dc2aca8a-d00c-40ba-b2e8-383bae98784b", resourceCulture);
            }
        }

        internal static string dc2c967b_877b_4e81_b777_803a695f1a6a
        {
            get
            {
                return ResourceManager.GetString("dc2c967b-877b-4e81-b777-803a695f1a6a", resourceCulture);
            }
        }

        internal static string dc315452_1c0f_4bdc_8644_ed4f71f9439b
        {
            get
            {
                return ResourceManager.GetString("dc315452-1c0f-4bdc-8644-ed4f71f9439b", resourceCulture);
            }
        }

        internal static string dc3772c8_f1b1_40fc_91ad_45b93657a1b2
        {
            get
            {
                return ResourceManager.GetString("dc3772c8-f1b1-40fc-91ad-45b93657a1b2", resourceCulture);
            }
        }

        internal static string dc39d68f_0436_4a63_904c_340da664da20
        {
            get
            {
                return ResourceManager.GetString("dc39d68f-0436-4a63-904c-340da664da20", resourceCulture);
            }
        }

        internal static string dc3adb99_edc4_425d_9057_77d4b21d94bb
        {
            get
            {
                return ResourceManager.GetString("dc3adb99-edc4-425d-9057-77d4b21d94bb", resourceCulture);
            }
        }

        internal static string dc3bbde1_c6c2_49dc_8af1_e3bdd145f605
        {
            get
            {
                return ResourceManager.GetString("dc3bbde1-c6c2-49dc-8af1-e3bdd145f605", resourceCulture);
            }
        }

        internal static string dc4e104a_e987_40c2_b584_521048844314
        {
            get
            {
                return ResourceManager.GetString("dc4e104a-e987-40c2-b584-521048844314", resourceCulture);
            }
        }

        internal static string dc523c9b_dd51_4a4f_a55c_8a0ebd2fbbd4
        {
            get
            {
                return ResourceManager.GetString("dc523c9b-dd51-4a4f-a55c-8a0ebd2fbbd4", resourceCulture);
            }
        }

        internal static string dc59664b_b82b_45bc_9a6e_013791dad989
        {
            get
            {
                return ResourceManager.GetString("dc59664b-b82b-45bc-9a6e-013791dad989", resourceCulture);
            }
        }

        internal static string dc73d8e9_ba50_427a_8537_27b9709fee24
        {
            get
            {
                return ResourceManager.GetString("dc73d8e9-ba50-427a-8537-27b9709fee24", resourceCulture);
            }
        }
    }
}
