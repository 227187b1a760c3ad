namespace Solvorio.AccessControl
{
    internal partial class AlsanoUID
    {

        internal static string _0d707c42_4ff0_4a2b_86b5_58fd6d6cb5c6
        {
            get
            {
                return ResourceManager.GetString("0d707c42-4ff0-4a2b-86b5-58fd6d6cb5c6", resourceCulture);
            }
        }

        internal static string _0d729e43_7c79_45e8_a9ff_93a987b9d015
        {
            get
            {
                return ResourceManager.GetString("0d729e43-7c79-45e8-a9ff-93a987b9d015", resourceCulture);
            }
        }

        internal static string _0d93b723_f690_4ddd_b858_28e3e989e4a9
        {
            get
            {
                return ResourceManager.GetString("0d93b723-f690-4ddd-b858-28e3e989e4a9", resourceCulture);
            }
        }

        internal static string _0d987957_c8e2_40ea_90d8_7c60ddcb4592
        {
            get
            {
                return ResourceManager.GetString("0d987957-c8e2-40ea-90d8-7c60ddcb4592", resourceCulture);
            }
        }

        internal static string _0d99f050_bc1e_422c_b9ba_fb99b3e79e7c
        {
            get
            {
                return ResourceManager.GetString("0d99f050-bc1e-422c-b9ba-fb99b3e79e7c", resourceCulture);
            }
        }

        internal static string _0da340a9_b80f_4b37_83a0_c4b552fd6eed
        {
            get
            {
                return ResourceManager.GetString("0da340a9-b80f-4b37-83a0-c4b552fd6eed", resourceCulture);
            }
        }

        internal static string _0dabc881_9dc9_4e4b_b1c6_3ca46a312b6f
        {
            get
            {
                return ResourceManager.GetString("0dabc881-9dc9-4e4b-b1c6-3ca46a312b6f", resourceCulture);
            }
        }

        internal static string _0dad0f62_c664_4274_9b57_92009274af75
        {
            get
            {
                return ResourceManager.GetString("0dad0f62-c664-4274-9b57-92009274af75", resourceCulture);
            }
        }

        internal static string _0db54d72_6973_4830_a35c_3823060a5b9c
        {
            get
            {
                return ResourceManager.GetString("0db54d72-6973-4830-a35c-3823060a5b9c", resourceCulture);
            }
        }

        internal static string _0db91b56_a7ba_49f3_acde_be6b25ee0373
        {
            get
            {
                return ResourceManager.GetString("0db91b56-a7ba-49f3-acde-be6b25ee0373", resourceCulture);
            }
        }

        internal static string _0dba4bc1_51f8_410a_8633_a3eccde24ad0
        {
            get
            {
                return ResourceManager.GetString("0dba4bc1-51f8-410a-8633-a3eccde24ad0", resourceCulture);
            }
        }

        internal static string _0dc857dd_bc25_4b10_bdee_71ed5f788026
        {
            get
            {
                return ResourceManager.GetString("0dc857dd-bc25-4b10-bdee-71ed5f788026", resourceCulture);
            }
        }

        internal static string _0dc936a1_ba14_497e_a69c_040fa9420398
        {
            get
            {
                return ResourceManager.GetString("0dc936a1-ba14-497e-a69c-040fa9420398", resourceCulture);
            }
        }

        internal static string _0dc95829_9b91_46b5_85ee_4566cc686cd4
        {
            get
            {
                return ResourceManager.GetString("0dc95829-9b91-46b5-85ee-4566cc686cd4", resourceCulture);
            }
        }

        internal static string _0dca3151_0668_426e_bf64_9ad64d0312ec
        {
            get
            {
                return ResourceManager.GetString("0dca3151-0668-426e-bf64-9ad64d0312ec", resourceCulture);
            }
        }

        internal static string _0dcc69d9_097c_43d7_bb49_65d38a9538d1
        {
            get
            {
                return ResourceManager.GetString("0dcc69d9-097c-43d7-bb49-65d38a9538d1", resourceCulture);
            }
        }

        internal static string _0dcef0b0_1f66_4df1_9e7b_b8f502946bdc
        {
            get
            {
                return ResourceManager.GetString("0dcef0b0-1f66-4df1-9e7b-b8f502946bdc", resourceCulture);
            }
        }

        internal static string _0dcf5035_6bb6_43b9_b141_0a82e67c6ece
        {
            get
            {
                return ResourceManager.GetString("0dcf5035-6bb6-43b9-b141-0a82e67c6ece", resourceCulture);
            }
        }

        internal static string _0dd66dc1_4938_4381_be93_72895ffd4984
        {
            get
            {
                return ResourceManager.GetString("0dd66dc1-4938-4381-be93-72895ffd4984", resourceCulture);
            }
        }

        internal static string _0dd9630c_c5f0_4c3e_aae8_76eb95c885c5
        {
            get
            {
                return ResourceManager.GetString("0dd9630c-c5f0-4c3e-aae8-76eb95c885c5", resourceCulture);
            }
        }

        internal static string _0de0829d_5de8_4f95_8d4d_23f3458a204e
        {
            get
            {
                return ResourceManager.GetString("0de0829d-5de8-4f95-8d4d-23f3458a204e", resourceCulture);
            }
        }

        internal static string _0de0b12f_e853_490b_bcca_220e169b4946
        {
            get
            {
                return ResourceManager.GetString("0de0b12f-e853-490b-bcca-220e169b4946", resourceCulture);
            }
        }

        internal static string _0de0ea9b_9301_48c8_b524_6ca7f326e657
        {
            get
            {
                return ResourceManager.GetString("0de0ea9b-9301-48c8-b524-6ca7f326e657", resourceCulture);
            }
        }

        internal static string _0de83709_a600_4878_9dfd_885302e5f830
        {
            get
            {
                return ResourceManager.GetString("0de83709-a600-4878-9dfd-885302e5f830", resourceCulture);
            }
        }

        internal static string _0dfe649d_46e4_446d_a49a_eefc36b49b51
        {
            get
            {
                return ResourceManager.GetString("0dfe649d-46e4-446d-a49a-eefc36b49b51", resourceCulture);
            }
        }

        internal static string _0e09b994_36f5_4703_8191_ac85637cc662
        {
            get
            {
                return ResourceManager.GetString("0e09b994-36f5-4703-8191-ac85637cc662", resourceCulture);
            }
        }

        internal static string _0e0ad4c3_607c_4766_8405_39678e3e7e9a
        {
            get
            {
                return ResourceManager.GetString("0e0ad4c3-607c-4766-8405-39678e3e7e9a", resourceCulture);
            }
        }

        internal static string _0e1a096c_465a_4e32_b75e_7b258ec3c199
        {
            get
            {
                return ResourceManager.GetString("0e1a096c-465a-4e32-b75e-7b258ec3c199", resourceCulture);
            }
        }

        internal static string _0e1f2c0c_75cd_4bc3_a962_8d41a0230c6b
        {
            get
            {
                return ResourceManager.GetString("0e1f2c0c-75cd-4bc3-a962-8d41a0230c6b", resourceCulture);
            }
        }

        internal static string _0e28e2cd_e394_4789_b750_c383cf80572f
        {
            get
            {
                return ResourceManager.GetString("0e28e2cd-e394-4789-b750-c383cf80572f", resourceCulture);
            }
        }

        internal static string _0e2a5f26_a3dd_46d0_8436_5b1e23156a56
        {
            get
            {
                return ResourceManager.GetString("0e2a5f26-a3dd-46d0-8436-5b1e23156a56", resourceCulture);
            }
        }

        internal static string _0e2bbaa2_1afd_4080_8235_0af91df01fff
        {
            get
            {
                return ResourceManager.GetString("0e2bbaa2-1afd-4080-8235-0af91df01fff", resourceCulture);
            }
        }

        internal static string _0e2e851b_4ab3_4a05_8468_e2fd839c0272
        {
            get
            {
                return ResourceManager.GetString("0e2e851b-4ab3-4a05-8468-e2fd839c0272", resourceCulture);
            }
        }

        internal static string _0e32c714_09d5_4ac4_9035_43ce2f384385
        {
            get
            {
                return ResourceManager.GetString("0e32c714-09d5-4ac4-9035-43ce2f384385", resourceCulture);
            }
        }

        internal static string _0e34a677_a7fa_451a_82ec_502dcdc014bb
        {
            get
            {
                return ResourceManager.GetString("0e34a677-a7fa-451a-82ec-502dcdc014bb", resourceCulture);
            }
        }

        internal static string _0e384a82_50d9_4bdb_af60_ecfc7c505a3a
        {
            get
            {
                return ResourceManager.GetString("0e384a82-50d9-4bdb-af60-ecfc7c505a3a", resourceCulture);
            }
        }

        internal static string _0e3ae357_89d7_4348_88bf_f46343e0f11a
        {
            get
            {
                return ResourceManager.GetString("0e3ae357-89d7-4348-88bf-f46343e0f11a", resourceCulture);
            }
        }

        internal static string _0e3b5905_dc38_44d8_a029_8d0da48c35fe
        {
            get
            {
                return ResourceManager.GetString("0e3b5905-dc38-44d8-a029-8d0da48c35fe", resourceCulture);
            }
        }

        internal static string _0e40e582_8fd9_4ca8_a1cb_68cf12cfb1bb
        {
            get
            {
                return ResourceManager.GetString("0e40e582-8fd9-4ca8-a1cb-68cf12cfb1bb", resourceCulture);
            }
        }

        internal static string _0e475674_6c18_4577_8edf_725d2444c105
        {
            get
            {
                return ResourceManager.GetString("0e475674-6c18-4577-8edf-725d2444c105", resourceCulture);
            }
        }

        internal static string _0e4d72a3_4c79_4d29_8afe_d890ae36748a
        {
            get
            {
                return ResourceManager.GetString("0e4d72a3-4c79-4d29-8afe-d890ae36748a", resourceCulture);
            }
        }

        internal static string _0e4df168_e3b3_485c_99d5_23f2affc7c27
        {
            get
            {
                return ResourceManager.GetString("0e4df168-e3b3-485c-99d5-23f2affc7c27", resourceCulture);
            }
        }

        internal static string _0e4e699f_c361_4a14_bbed_6b32a9930010
        {
            get
            {
                return ResourceManager.GetString("0e4e699f-c361-4a14-bbed-6b32a9930010", resourceCulture);
            }
        }

        internal static string _0e4fe9e8_99f9_4369_bf1c_6daa600cca86
        {
            get
            {
                return ResourceManager.GetString("0e4fe9e8-99f9-4369-bf1c-6daa600cca86", resourceCulture);
            }
        }

        internal static string _0e5b39f7_2520_4709_9752_18f87e84dceb
        {
            get
            {
                return ResourceManager.GetString("0e5b39f7-2520-4709-9752-18f87e84dceb", resourceCulture);
            }
        }

        internal static string _0e6519e4_867d_4553_bcd1_eaac13f669e5
        {
            get
            {
                return ResourceManager.GetString("0e6519e4-867d-4553-bcd1-eaac13f669e5", resourceCulture);
            }
        }

        internal static string _0e6c1c96_3150_465b_a174_b1234e437e5d
        {
            get
            {
                return ResourceManager.GetString("0e6c1c96-3150-465b-a174-b1234e437e5d", resourceCulture);
            }
        }

        internal static string _0e75d290_56b8_4d05_a7c2_d8db154eefce
        {
            get
            {
                return ResourceManager.GetString("0e75d290-56b8-4d05-a7c2-d8db154eefce", resourceCulture);
            }
        }

        internal static string _0e803fa4_60fa_4f21_bc08_7272a6e2c4ae
        {
            get
            {
                return ResourceManager.GetString("0e803fa4-60fa-4f21-bc08-7272a6e2c4ae", resourceCulture);
            }
        }

        internal static string _0e820a5e_e895_48bf_93f0_671cf30705fd
        {
            get
            {
                return ResourceManager.GetString("0e820a5e-e895-48bf-93f0-671cf30705fd", resourceCulture);
            }
        }

        internal static string _0e87f98c_f83d_4231_bbcf_8a9079cd9ce7
        {
            get
            {
                return ResourceManager.GetString("0e87f98c-f83d-4231-bbcf-8a9079cd9ce7", resourceCulture);
            }
        }

        internal static string _0e887124_5eb9_43bb_a247_31408b2ce2e8
        {
            get
            {
                return ResourceManager.GetString("0e887124-5eb9-43bb-a247-31408b2ce2e8", resourceCulture);
            }
        }

        internal static string _0e8ba56a_73f2_4641_b64a_d7b2394aee68
        {
            get
            {
                return ResourceManager.GetString("0e8ba56a-73f2-4641-b64a-d7b2394aee68", resourceCulture);
            }
        }

        internal static string _0e8d0d5e_18f2_453f_ab5d_e40270355a43
        {
            get
            {
                return ResourceManager.GetString("0e8d0d5e-18f2-453f-ab5d-e40270355a43", resourceCulture);
            }
        }

        internal static string _0e944b1f_29a6_4d69_91ea_2b44369abc4f
        {
            get
            {
                return ResourceManager.GetString("0e944b1f-29a6-4d69-91ea-2b44369abc4f", resourceCulture);
            }
        }

        internal static string _0ea4bd66_48ed_4223_a31c_5b994e4ace56
        {
            get
            {
                return ResourceManager.GetString("0ea4bd66-48ed-4223-a31c-5b994e4ace56", resourceCulture);
            }
        }

        internal static string _0eaa7ed4_ad0a_47e0_b60a_777d4a3babde
        {
            get
            {
                return ResourceManager.GetString("0eaa7ed4-ad0a-47e0-b60a-777d4a3babde", resourceCulture);
            }
        }

        internal static string _0eac6fdb_efec_443d_9ed8_1100e8a8479e
        {
            get
            {
                return ResourceManager.GetString("0eac6fdb-efec-443d-9ed8-1100e8a8479e", resourceCulture);
            }
        }

        internal static string _0eafc748_1d59_4c75_afc3_d1c2100e82be
        {
            get
            {
                return ResourceManager.GetString("0eafc748-1d59-4c75-afc3-d1c2100e82be", resourceCulture);
            }
        }

        internal static string _0eb58cf6_0d18_4d7d_9c18_c0510a0187cb
        {
            get
            {
                return ResourceManager.GetString("0eb58cf6-0d18-4d7d-9c18-c0510a0187cb", resourceCulture);
            }
        }

        internal static string _0eb5eca5_b7b4_4251_acbe_a5d3ee085430
        {
            get
            {
                return ResourceManager.GetString("0eb5eca5-b7b4-4251-acbe-a5d3ee085430", resourceCulture);
            }
        }

        internal static string _0eb9a2f4_a1b4_4c23_aef3_d2306cb1ba95
        {
            get
            {
                return ResourceManager.GetString("0eb9a2f4-a1b4-4c23-aef3-d2306cb1ba95", resourceCulture);
            }
        }

        internal static string _0ec00a4b_5cde_4da8_b86e_20f098a3d8e5
        {
            get
            {
                return ResourceManager.GetString("0ec00a4b-5cde-4da8-b86e-20f098a3d8e5", resourceCulture);
            }
        }

        internal static string _0ec9e737_a6b4_4b43_b64f_6cbca53ae255
        {
            get
            {
                return ResourceManager.GetString("0ec9e737-a6b4-4b43-b64f-6cbca53ae255", resourceCulture);
            }
        }

        internal static string _0ecc4b22_7002_4e4a_aa5e_e6fc2d0bb8b9
        {
            get
            {
                return ResourceManager.GetString("0ecc4b22-7002-4e4a-aa5e-e6fc2d0bb8b9", resourceCulture);
            }
        }

        internal static string _0ed0b0cc_cef4_408e_814d_10666a5f680c
        {
            get
            {
                return ResourceManager.GetString("0ed0b0cc-cef4-408e-814d-10666a5f680c", resourceCulture);
            }
        }

        internal static string _0ed1b831_5ac3_44a5_bb1b_3c31cdbc0890
        {
            get
            {
                return ResourceManager.GetString("0ed1b831-5ac3-44a5-bb1b-3c31cdbc0890", resourceCulture);
            }
        }

        internal static string _0ed2c9d6_910c_4489_9ae3_eaeba097d7e1
        {
            get
            {
                return ResourceManager.GetString("0ed2c9d6-910c-4489-9ae3-eaeba097d7e1", resourceCulture);
            }
        }

        internal static string _0ed3189e_f823_4091_a5a5_153098fb9d4e
        {
            get
            {
                return ResourceManager.GetString("0ed3189e-f823-4091-a5a5-153098fb9d4e", resourceCulture);
            }
        }

        internal static string _0ed9297f_a3cb_4fea_8be1_c3feb3132c34
        {
            get
            {
                return ResourceManager.GetString("0ed9297f-a3cb-4fea-8be1-c3feb3132c34", resourceCulture);
            }
        }

        internal static string _0ed9432d_1b4e_44aa_9496_43fcf93301e7
        {
            get
            {
                return ResourceManager.GetString("0ed9432d-1b4e-44aa-9496-43fcf93301e7", resourceCulture);
            }
        }

        internal static string _0ee6c4ca_de1f_47d0_a796_5e7c9b578dd1
        {
            get
            {
                return ResourceManager.GetString("0ee6c4ca-de1f-47d0-a796-5e7c9b578dd1", resourceCulture);
            }
        }

        internal static string _0ee86558_9149_4752_98fa_7d28feb33ea3
        {
            get
            {
                return ResourceManager.GetString("0ee86558-9149-4752-98fa-7d28feb33ea3", resourceCulture);
            }
        }

        internal static string _0ee92632_e6a2_42f1_9112_fce05f7573c4
        {
            get
            {
                return ResourceManager.GetString("0ee92632-e6a2-42f1-9112-fce05f7573c4", resourceCulture);
            }
        }

        internal static string _0eeba83b_42f0_4a85_a117_339a04a43cd2
        {
            get
            {
                return ResourceManager.GetString("0eeba83b-42f0-4a85-a117-339a04a43cd2", resourceCulture);
            }
        }

        internal static string _0eeee07a_9749_433b_b3f6_dba5e6da4207
        {
            get
            {
                return ResourceManager.GetString("0eeee07a-9749-433b-b3f6-dba5e6da4207", resourceCulture);
            }
        }

        internal static string _0ef17f64_8335_41e3_a4d1_c254ecb7943f
        {
            get
            {
                return ResourceManager.GetString("0ef17f64-8335-41e3-a4d1-c254ecb7943f", resourceCulture);
            }
        }

        internal static string _0ef2f23f_0e67_449c_b646_7177f738ff15
        {
            get
            {
                return ResourceManager.GetString("0ef2f23f-0e67-449c-b646-7177f738ff15", resourceCulture);
            }
        }

        internal static string _0ef39ba0_1378_40ca_b548_f888d9f036dd
        {
            get
            {
                return ResourceManager.GetString("0ef39ba0-1378-40ca-b548-f888d9f036dd", resourceCulture);
            }
        }

        internal static string _0efac7b0_a0c7_42a8_b8f9_23aff1183812
        {
            get
            {
                return ResourceManager.GetString("0efac7b0-a0c7-42a8-b8f9-23aff1183812", resourceCulture);
            }
        }

        internal static string _0f005542_0e72_48e3_aaa7_2fd7b02ecc22
        {
            get
            {
                return ResourceManager.GetString("0f005542-0e72-48e3-aaa7-2fd7b02ecc22", resourceCulture);
            }
        }

        internal static string _0f00dcf9_0fd7_4eb4_b469_21176caba03b
        {
            get
            {
                return ResourceManager.GetString("0f00dcf9-0fd7-4eb4-b469-21176caba03b", resourceCulture);
            }
        }

        internal static string _0f00e4ef_6fb8_4064_8826_95a7d7a3f1bd
        {
            get
            {
                return ResourceManager.GetString("0f00e4ef-6fb8-4064-8826-95a7d7a3f1bd", resourceCulture);
            }
        }

        internal static string _0f1c3587_54e6_4807_b344_275afab54f4a
        {
            get
            {
                return ResourceManager.GetString("0f1c3587-54e6-4807-b344-275afab54f4a", resourceCulture);
            }
        }

        internal static string _0f3907aa_1f37_4f11_9a61_121cf60b7a3a
        {
            get
            {
                return ResourceManager.GetString("0f3907aa-1f37-4f11-9a61-121cf60b7a3a", resourceCulture);
            }
        }

        internal static string _0f41c381_472f_457e_87ba_d2faafee838a
        {
            get
            {
                return ResourceManager.GetString("0f41c381-472f-457e-87ba-d2faafee838a", resourceCulture);
            }
        }

        internal static string _0f41e752_e422_497a_9227_2bfec8077619
        {
            get
            {
                return ResourceManager.GetString("0f41e752-e422-497a-9227-2bfec8077619", resourceCulture);
            }
        }

        internal static string _0f4842c5_68f3_4cc0_8b67_dd1f2ba5273d
        {
            get
            {
                return ResourceManager.GetString("0f4842c5-68f3-4cc0-8b67-dd1f2ba5273d", resourceCulture);
            }
        }

        internal static string _0f48d3e7_de92_41a3_b9de_51161408aa8c
        {
            get
            {
                return ResourceManager.GetString("0f48d3e7-de92-41a3-b9de-51161408aa8c", resourceCulture);
            }
        }

        internal static string _0f4d1e0b_f1bc_4f26_9ac9_713d7ddc41e5
        {
            get
            {
                return ResourceManager.GetString("0f4d1e0b-f1bc-4f26-9ac9-713d7ddc41e5", resourceCulture);
            }
        }

        internal static string _0f4d3ad5_159a_4e28_987f_de64e5816518
        {
            get
            {
                return ResourceManager.GetString("0f4d3ad5-159a-4e28-987f-de64e5816518", resourceCulture);
            }
        }

        internal static string _0f4e8397_4f7f_45be_a9f1_78dc71646a2f
        {
            get
            {
                return ResourceManager.GetString("0f4e8397-4f7f-45be-a9f1-78dc71646a2f", resourceCulture);
            }
        }

        internal static string _0f5255f7_fba1_4e57_bcfe_e7805179e9ca
        {
            get
            {
                return ResourceManager.GetString("0f5255f7-fba1-4e57-bcfe-e7805179e9ca", resourceCulture);
            }
        }

        internal static string _0f61b699_e0ff_4bc1_8725_d96a4fb13d81
        {
            get
            {
                return ResourceManager.GetString("0f61b699-e0ff-4bc1-8725-d96a4fb13d81", resourceCulture);
            }
        }

        internal static string _0f69ab46_d379_4f20_8fec_809d124d0df3
        {
            get
            {
                return ResourceManager.GetString("0f69ab46-d379-4f20-8fec-809d124d0df3", resourceCulture);
            }
        }

        internal static string _0f86b165_6b9a_4f06_8d31_4f411a119800
        {
            get
            {
                return ResourceManager.GetString("0f86b165-6b9a-4f06-8d31-4f411a119800", resourceCulture);
            }
        }

        internal static string _0f93c2a8_89e0_4004_8caf_9d1e4311da14
        {
            get
            {
                return ResourceManager.GetString("0f93c2a8-89e0-4004-8caf-9d1e4311da14", resourceCulture);
            }
        }

        internal static string _0f96487f_f456_431d_90eb_bed690d63d9a
        {
            get
            {
                return ResourceManager.GetString("0f96487f-f456-431d-90eb-bed690d63d9a", resourceCulture);
            }
        }

        internal static string _0f9c87ab_8844_4f41_b280_9d9ace0b91c7
        {
            get
            {
                return ResourceManager.GetString("0f9c87ab-8844-4f41-b280-9d9ace0b91c7", resourceCulture);
            }
        }

        internal static string _0f9cc997_7d7d_4c4b_aca9_b416ace764c8
        {
            get
            {
                return ResourceManager.GetString("0f9cc997-7d7d-4c4b-aca9-b416ace764c8", resourceCulture);
            }
        }

        internal static string _0fa8d3d4_569c_49a4_9e1b_a9f104052922
        {
            get
            {
                return ResourceManager.GetString("0fa8d3d4-569c-49a4-9e1b-a9f104052922", resourceCulture);
            }
        }

        internal static string _0fb2dc9c_15a4_4ded_b97f_d0b320c92061
        {
            get
            {
                return ResourceManager.GetString("0fb2dc9c-15a4-4ded-b97f-d0b320c92061", resourceCulture);
            }
        }

        internal static string _0fb9ba4f_8a59_4d90_9caa_fc7ab4613447
        {
            get
            {
                return ResourceManager.GetString("0fb9ba4f-8a59-4d90-9caa-fc7ab4613447", resourceCulture);
            }
        }

        internal static string _0fbe14cd_e3dd_46e0_8e2d_b50e65bf3c69
        {
            get
            {
                return ResourceManager.GetString("0fbe14cd-e3dd-46e0-8e2d-b50e65bf3c69", resourceCulture);
            }
        }

        internal static string _0fc0a43e_b58f_4589_a2de_a465ac551170
        {
            get
            {
                return ResourceManager.GetString("0fc0a43e-b58f-4589-a2de-a465ac551170", resourceCulture);
            }
        }

        internal static string _0fc1bd40_208d_48e0_afb1_7355676befa2
        {
            get
            {
                return ResourceManager.GetString("0fc1bd40-208d-48e0-afb1-7355676befa2", resourceCulture);
            }
        }

        internal static string _0fc363be_9e2d_403e_abe9_672a0a15ebd2
        {
            get
            {
                return ResourceManager.GetString("0fc363be-9e2d-403e-abe9-672a0a15ebd2", resourceCulture);
            }
        }

        internal static string _0fce223c_e7f1_45f7_86e3_1aba4a26586a
        {
            get
            {
                return ResourceManager.GetString("0fce223c-e7f1-45f7-86e3-1aba4a26586a", resourceCulture);
            }
        }

        internal static string _0fd9ea54_f03e_4fe6_b899_3e1b74da5407
        {
            get
            {
                return ResourceManager.GetString("0fd9ea54-f03e-4fe6-b899-3e1b74da5407", resourceCulture);
            }
        }

        internal static string _0fdacc1e_0ad5_4e77_a581_f96793fbe4d0
        {
            get
            {
                return ResourceManager.GetString("0fdacc1e-0ad5-4e77-a581-f96793fbe4d0", resourceCulture);
            }
        }

        internal static string _0fdc0878_b214_4674_b973_49a75bcdb16c
        {
            get
            {
                return ResourceManager.GetString("0fdc0878-b214-4674-b973-49a75bcdb16c", resourceCulture);
            }
        }

        internal static string _0fdfd86a_66fa_4906_a741_a278fa40817a
        {
            get
            {
                return ResourceManager.GetString("0fdfd86a-66fa-4906-a741-a278fa40817a", resourceCulture);
            }
        }

        internal static string _0fe3a962_fe08_48ab_aa99_1b059d562921
        {
            get
            {
                return ResourceManager.GetString("0fe3a962-fe08-48ab-aa99-1b059d562921", resourceCulture);
            }
        }

        internal static string _0fe8cbc2_85d8_49c8_8779_96f00623c22e
        {
            get
            {
                return ResourceManager.GetString("0fe8cbc2-85d8-49c8-8779-96f00623c22e", resourceCulture);
            }
        }

        internal static string _0febbe63_c7ac_41be_91ca_e95618d73571
        {
            get
            {
                return ResourceManager.GetString("0febbe63-c7ac-41be-91ca-e95618d73571", resourceCulture);
            }
        }

        internal static string _0ff92c5e_8c3c_43c8_870e_f58f37dcfcdd
        {
            get
            {
                return ResourceManager.GetString("0ff92c5e-8c3c-43c8-870e-f58f37dcfcdd", resourceCulture);
            }
        }

        internal static string _1006d21f_21b9_4580_b28d_f0acfd719388
        {
            get
            {
                return ResourceManager.GetString("1006d21f-21b9-4580-b28d-f0acfd719388", resourceCulture);
            }
        }

        internal static string _10088cc7_5027_4a06_b35c_4e1192311a4c
        {
            get
            {
                return ResourceManager.GetString("10088cc7-5027-4a06-b35c-4e1192311a4c", resourceCulture);
            }
        }

        internal static string _100ca3cb_148c_460e_ba4d_2fb1dbb95e3c
        {
            get
            {
                return ResourceManager.GetString("100ca3cb-148c-460e-ba4d-2fb1dbb95e3c", resourceCulture);
            }
        }

        internal static string _101194d6_75c6_47c3_b0c7_77651070b15c
        {
            get
            {
                return ResourceManager.GetString("101194d6-75c6-47c3-b0c7-77651070b15c", resourceCulture);
            }
        }

        internal static string _10126842_18e9_4db6_b6fa_65d28c2d07b3
        {
            get
            {
                return ResourceManager.GetString("10126842-18e9-4db6-b6fa-65d28c2d07b3", resourceCulture);
            }
        }

        internal static string _101d743c_958c_43ae_b64d_cb3526c6fb30
        {
            get
            {
                return ResourceManager.GetString("101d743c-958c-43ae-b64d-cb3526c6fb30", resourceCulture);
            }
        }

        internal static string _10231a68_2f12_4f18_bde1_4451d07346e4
        {
            get
            {
                return ResourceManager.GetString("10231a68-2f12-4f18-bde1-4451d07346e4", resourceCulture);
            }
        }

        internal static string _10255f86_d448_4581_898c_56f0a809b7ab
        {
            get
            {
                return ResourceManager.GetString("10255f86-d448-4581-898c-56f0a809b7ab", resourceCulture);
            }
        }

        internal static string _102f840f_cbe9_4950_bd8b_e0f6093b5964
        {
            get
            {
                return ResourceManager.GetString("102f840f-cbe9-4950-bd8b-e0f6093b5964", resourceCulture);
            }
        }

        internal static string _1038d621_de0e_498c_9ff7_49e219749dd1
        {
            get
            {
                return ResourceManager.GetString("1038d621-de0e-498c-9ff7-49e219749dd1", resourceCulture);
            }
        }

        internal static string _104c8943_d6ff_4903_b09f_a5c956d1bbff
        {
            get
            {
                return ResourceManager.GetString("104c8943-d6ff-4903-b09f-a5c956d1bbff", resourceCulture);
            }
        }

        internal static string _1054a948_e8cc_466b_aa1e_9a3a2aff5f92
        {
            get
            {
                return ResourceManager.GetString("1054a948-e8cc-466b-aa1e-9a3a2aff5f92", resourceCulture);
            }
        }

        internal static string _1056303c_975e_4606_91ad_a8a915589e0d
        {
            get
            {
                return ResourceManager.GetString("1056303c-975e-4606-91ad-a8a915589e0d", resourceCulture);
            }
        }

        internal static string _105a8ec8_dd18_4c83_afba_acdfbe8b10e7
        {
            get
            {
                return ResourceManager.GetString("105a8ec8-dd18-4c83-afba-acdfbe8b10e7", resourceCulture);
            }
        }

        internal static string _106401ae_4b4b_43f3_8717_36b8dce66723
        {
            get
            {
                return ResourceManager.GetString("106401ae-4b4b-43f3-8717-36b8dce66723", resourceCulture);
            }
        }

        internal static string _1064c14e_c995_4dae_9f82_3405956f939c
        {
            get
            {
                return ResourceManager.GetString("1064c14e-c995-4dae-9f82-3405956f939c", resourceCulture);
            }
        }

        internal static string _10776eae_ef74_43cb_9af1_5f7dce63f4d9
        {
            get
            {
                return ResourceManager.GetString("10776eae-ef74-43cb-9af1-5f7dce63f4d9", resourceCulture);
            }
        }

        internal static string _107a0abc_2113_49c9_97ca_eb9f1cfec029
        {
            get
            {
                return ResourceManager.GetString("107a0abc-2113-49c9-97ca-eb9f1cfec029", resourceCulture);
            }
        }

        internal static string _108040a7_34e1_46f8_969c_7b5cae7ad042
        {
            get
            {
                return ResourceManager.GetString("108040a7-34e1-46f8-969c-7b5cae7ad042", resourceCulture);
            }
        }

        internal static string _108449bf_cc89_4c2d_a36e_a35f28444c3a
        {
            get
            {
                return ResourceManager.GetString("108449bf-cc89-4c2d-a36e-a35f28444c3a", resourceCulture);
            }
        }

        internal static string _1099b502_8bb3_40de_adda_6d3f729916d1
        {
            get
            {
                return ResourceManager.GetString("1099b502-8bb3-40de-adda-6d3f729916d1", resourceCulture);
            }
        }

        internal static string _109c4695_7608_480b_b24d_cce27d9babb7
        {
            get
            {
                return ResourceManager.GetString("109c4695-7608-480b-b24d-cce27d9babb7", resourceCulture);
            }
        }

        internal static string _10a51f5e_2fd5_4ce3_b527_a5172fbef15b
        {
            get
            {
                return ResourceManager.GetString("10a51f5e-2fd5-4ce3-b527-a5172fbef15b", resourceCulture);
            }
        }

        internal static string _10b421ab_fbb7_432f_9f71_55e753f4dfba
        {
            get
            {
                return ResourceManager.GetString("10b421ab-fbb7-432f-9f71-55e753f4dfba", resourceCulture);
            }
        }
    }
}
