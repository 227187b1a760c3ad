namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _1d90a268_92e4_4143_a920_e6e0fc78dbd9 {
            get {
                return ResourceManager.GetString("1d90a268-92e4-4143-a920-e6e0fc78dbd9", resourceCulture);
            }
        }
        
        internal static string _1da3c967_a10e_4362_9ea0_59f4bfab9f00 {
            get {
                return ResourceManager.GetString("1da3c967-a10e-4362-9ea0-59f4bfab9f00", resourceCulture);
            }
        }
        
        internal static string _1da4c283_73f2_4c30_9509_5fadbf53fc0d {
            get {
                return ResourceManager.GetString("1da4c283-73f2-4c30-9509-5fadbf53fc0d", resourceCulture);
            }
        }
        
        internal static string _1db85f9f_f585_4dea_9eb5_02fa8974fefc {
            get {
                return ResourceManager.GetString("1db85f9f-f585-4dea-9eb5-02fa8974fefc", resourceCulture);
            }
        }
        
        internal static string _1ddae538_06e1_4c68_8046_9fa6ad6555d2 {
            get {
                return ResourceManager.GetString("1ddae538-06e1-4c68-8046-9fa6ad6555d2", resourceCulture);
            }
        }
        
        internal static string _1ddbaf0d_6181_4648_900a_09c9a62f32e5 {
            get {
                return ResourceManager.GetString("1ddbaf0d-6181-4648-900a-09c9a62f32e5", resourceCulture);
            }
        }
        
        internal static string _1ddcfd6b_cad8_4958_a3d2_780683c248e8 {
            get {
                return ResourceManager.GetString("1ddcfd6b-cad8-4958-a3d2-780683c248e8", resourceCulture);
            }
        }
        
        internal static string _1de10e03_05e0_4a1d_a1ef_9b922dc2ee50 {
            get {
                return ResourceManager.GetString("1de10e03-05e0-4a1d-a1ef-9b922dc2ee50", resourceCulture);
            }
        }
        
        internal static string _1de33e99_68ca_479b_b330_00d4cf24658c {
            get {
                return ResourceManager.GetString("1de33e99-68ca-479b-b330-00d4cf24658c", resourceCulture);
            }
        }
        
        internal static string _1de80783_ae50_4acd_befb_507492c6a5cb {
            get {
                return ResourceManager.GetString("1de80783-ae50-4acd-befb-507492c6a5cb", resourceCulture);
            }
        }
        
        internal static string _1dec468f_f404_4573_9845_761d9e790ca4 {
            get {
                return ResourceManager.GetString("1dec468f-f404-4573-9845-761d9e790ca4", resourceCulture);
            }
        }
        
        internal static string _1ded08d7_b90a_4031_a3c6_e81369142694 {
            get {
                return ResourceManager.GetString("1ded08d7-b90a-4031-a3c6-e81369142694", resourceCulture);
            }
        }
        
        internal static string _1dee1a3f_b067_486b_a0dd_513838046af7 {
            get {
                return ResourceManager.GetString("1dee1a3f-b067-486b-a0dd-513838046af7", resourceCulture);
            }
        }
        
        internal static string _1df302ea_b84a_448c_944c_55199bc215dc {
            get {
                return ResourceManager.GetString("1df302ea-b84a-448c-944c-55199bc215dc", resourceCulture);
            }
        }
        
        internal static string _1dfa8704_0e45_4634_87b9_36e37b10d87d {
            get {
                return ResourceManager.GetString("1dfa8704-0e45-4634-87b9-36e37b10d87d", resourceCulture);
            }
        }
        
        internal static string _1e029cdf_6407_4dbd_a946_01b86e2126be {
            get {
                return ResourceManager.GetString("1e029cdf-6407-4dbd-a946-01b86e2126be", resourceCulture);
            }
        }
        
        internal static string _1e1b8f95_8591_4ee0_bd31_7ce9878d8b32 {
            get {
                return ResourceManager.GetString("1e1b8f95-8591-4ee0-bd31-7ce9878d8b32", resourceCulture);
            }
        }
        
        internal static string _1e229649_ed41_420d_947e_72a8147df19d {
            get {
                return ResourceManager.GetString("1e229649-ed41-420d-947e-72a8147df19d", resourceCulture);
            }
        }
        
        internal static string _1e237842_3365_451d_b78a_05c4aa65bebf {
            get {
                return ResourceManager.GetString("1e237842-3365-451d-b78a-05c4aa65bebf", resourceCulture);
            }
        }
        
        internal static string _1e25bfa7_08bb_45fb_ba48_f237d5c0b5f2 {
            get {
                return ResourceManager.GetString("1e25bfa7-08bb-45fb-ba48-f237d5c0b5f2", resourceCulture);
            }
        }
        
        internal static string _1e27b9af_46ec_4a26_929f_c1ae85d24c05 {
            get {
                return ResourceManager.GetString("1e27b9af-46ec-4a26-929f-c1ae85d24c05", resourceCulture);
            }
        }
        
        internal static string _1e2d0304_62a7_497d_bb0e_1241a3052540 {
            get {
                return ResourceManager.GetString("1e2d0304-62a7-497d-bb0e-1241a3052540", resourceCulture);
            }
        }
        
        internal static string _1e35d6b0_0bd7_4c41_89b8_b9368e7de2db {
            get {
                return ResourceManager.GetString("1e35d6b0-0bd7-4c41-89b8-b9368e7de2db", resourceCulture);
            }
        }
        
        internal static string _1e376e52_5df4_4e7b_90cd_f52be68f1e11 {
            get {
                return ResourceManager.GetString("1e376e52-5df4-4e7b-90cd-f52be68f1e11", resourceCulture);
            }
        }
        
        internal static string _1e42821b_7488_41d7_b2cb_2734a1dfffc8 {
            get {
                return ResourceManager.GetString("1e42821b-7488-41d7-b2cb-2734a1dfffc8", resourceCulture);
            }
        }
        
        internal static string _1e4e362d_757e_4d0c_80d4_5922e673882d {
            get {
                return ResourceManager.GetString("1e4e362d-757e-4d0c-80d4-5922e673882d", resourceCulture);
            }
        }
        
        internal static string _1e4f089f_e87d_41ce_845a_1cd15f6945d3 {
            get {
                return ResourceManager.GetString("1e4f089f-e87d-41ce-845a-1cd15f6945d3", resourceCulture);
            }
        }
        
        internal static string _1e55136b_21c4_4513_a4bd_321fa42c3b3f {
            get {
                return ResourceManager.GetString("1e55136b-21c4-4513-a4bd-321fa42c3b3f", resourceCulture);
            }
        }
        
        internal static string _1e622f16_f0b0_483b_973d_c466e9bb98a7 {
            get {
                return ResourceManager.GetString("1e622f16-f0b0-483b-973d-c466e9bb98a7", resourceCulture);
            }
        }
        
        internal static string _1e625bd0_3a46_4aee_bf68_3e83d822b277 {
            get {
                return ResourceManager.GetString("1e625bd0-3a46-4aee-bf68-3e83d822b277", resourceCulture);
            }
        }
        
        internal static string _1e6d0ef5_a4b8_4db8_bdf0_8c49bea83076 {
            get {
                return ResourceManager.GetString("1e6d0ef5-a4b8-4db8-bdf0-8c49bea83076", resourceCulture);
            }
        }
        
        internal static string _1e739300_e2a8_4fa1_a804_a321587409bb {
            get {
                return ResourceManager.GetString("1e739300-e2a8-4fa1-a804-a321587409bb", resourceCulture);
            }
        }
        
        internal static string _1e7833d0_0e5d_4e45_a398_c68c7d8fcea4 {
            get {
                return ResourceManager.GetString("1e7833d0-0e5d-4e45-a398-c68c7d8fcea4", resourceCulture);
            }
        }
        
        internal static string _1e7bab4f_e26f_4a5d_b866_20132219271c {
            get {
                return ResourceManager.GetString("1e7bab4f-e26f-4a5d-b866-20132219271c", resourceCulture);
            }
        }
        
        internal static string _1e8142a9_6526_466e_b8cd_4e9ff972c2b6 {
            get {
                return ResourceManager.GetString("1e8142a9-6526-466e-b8cd-4e9ff972c2b6", resourceCulture);
            }
        }
        
        internal static string _1e81aec4_c141_42ae_974f_580dff884c15 {
            get {
                return ResourceManager.GetString("1e81aec4-c141-42ae-974f-580dff884c15", resourceCulture);
            }
        }
        
        internal static string _1e825d43_be08_49bb_bd56_7b3091f3d805 {
            get {
                return ResourceManager.GetString("1e825d43-be08-49bb-bd56-7b3091f3d805", resourceCulture);
            }
        }
        
        internal static string _1e849d18_4c80_4b1d_a1bb_46c55f20cbfe {
            get {
                return ResourceManager.GetString("1e849d18-4c80-4b1d-a1bb-46c55f20cbfe", resourceCulture);
            }
        }
        
        internal static string _1e891fac_3218_4457_b01e_e14a0cfa00b7 {
            get {
                return ResourceManager.GetString("1e891fac-3218-4457-b01e-e14a0cfa00b7", resourceCulture);
            }
        }
        
        internal static string _1e8b0249_804c_4f97_892c_008a35c50804 {
            get {
                return ResourceManager.GetString("1e8b0249-804c-4f97-892c-008a35c50804", resourceCulture);
            }
        }
        
        internal static string _1e8eb413_c927_4de3_9394_06298b84e8af {
            get {
                return ResourceManager.GetString("1e8eb413-c927-4de3-9394-06298b84e8af", resourceCulture);
            }
        }
        
        internal static string _1ea75f12_2d43_4b66_9ec5_c79377839166 {
            get {
                return ResourceManager.GetString("1ea75f12-2d43-4b66-9ec5-c79377839166", resourceCulture);
            }
        }
        
        internal static string _1eae17ec_5ff6_4ca5_898f_a061e8c17e89 {
            get {
                return ResourceManager.GetString("1eae17ec-5ff6-4ca5-898f-a061e8c17e89", resourceCulture);
            }
        }
        
        internal static string _1ebb5068_75c5_4c1f_9d03_3a04927f36fb {
            get {
                return ResourceManager.GetString("1ebb5068-75c5-4c1f-9d03-3a04927f36fb", resourceCulture);
            }
        }
        
        internal static string _1ebc731c_385c_40d7_98a8_a2fb00498007 {
            get {
                return ResourceManager.GetString("1ebc731c-385c-40d7-98a8-a2fb00498007", resourceCulture);
            }
        }
        
        internal static string _1ec27911_006a_4f38_8ecc_f0b87783508c {
            get {
                return ResourceManager.GetString("1ec27911-006a-4f38-8ecc-f0b87783508c", resourceCulture);
            }
        }
        
        internal static string _1ed11e40_65c5_4a09_9507_77da744a0da4 {
            get {
                return ResourceManager.GetString("1ed11e40-65c5-4a09-9507-77da744a0da4", resourceCulture);
            }
        }
        
        internal static string _1edef4a3_aef3_4ba7_aacb_5958c3719e13 {
            get {
                return ResourceManager.GetString("1edef4a3-aef3-4ba7-aacb-5958c3719e13", resourceCulture);
            }
        }
        
        internal static string _1eed427b_6502_4b46_a2e2_f277c3aae026 {
            get {
                return ResourceManager.GetString("1eed427b-6502-4b46-a2e2-f277c3aae026", resourceCulture);
            }
        }
        
        internal static string _1ef3a2a8_77c3_4136_a455_116f080bc014 {
            get {
                return ResourceManager.GetString("1ef3a2a8-77c3-4136-a455-116f080bc014", resourceCulture);
            }
        }
        
        internal static string _1efcec87_bfc4_4b54_8384_dd670d4dcaf9 {
            get {
                return ResourceManager.GetString("1efcec87-bfc4-4b54-8384-dd670d4dcaf9", resourceCulture);
            }
        }
        
        internal static string _1f010c87_df44_4773_81aa_5b02b7406188 {
            get {
                return ResourceManager.GetString("1f010c87-df44-4773-81aa-5b02b7406188", resourceCulture);
            }
        }
        
        internal static string _1f010f14_750e_45fb_bcc0_e08680714d7a {
            get {
                return ResourceManager.GetString("1f010f14-750e-45fb-bcc0-e08680714d7a", resourceCulture);
            }
        }
        
        internal static string _1f02a149_a6a3_445e_8cb4_8ba9097009e1 {
            get {
                return ResourceManager.GetString("1f02a149-a6a3-445e-8cb4-8ba9097009e1", resourceCulture);
            }
        }
        
        internal static string _1f06771e_f41b_4010_baf9_f815882356b9 {
            get {
                return ResourceManager.GetString("1f06771e-f41b-4010-baf9-f815882356b9", resourceCulture);
            }
        }
        
        internal static string _1f0bba31_b837_43bd_bbb0_212580f72836 {
            get {
                return ResourceManager.GetString("1f0bba31-b837-43bd-bbb0-212580f72836", resourceCulture);
            }
        }
        
        internal static string _1f0d266d_5f6d_4528_95c4_596eb5096d1c {
            get {
                return ResourceManager.GetString("1f0d266d-5f6d-4528-95c4-596eb5096d1c", resourceCulture);
            }
        }
        
        internal static string _1f0f8608_7a06_4a74_9c05_496a78545400 {
            get {
                return ResourceManager.GetString("1f0f8608-7a06-4a74-9c05-496a78545400", resourceCulture);
            }
        }
        
        internal static string _1f0fdd85_ff20_4c77_9e18_f10863afa8bb {
            get {
                return ResourceManager.GetString("1f0fdd85-ff20-4c77-9e18-f10863afa8bb", resourceCulture);
            }
        }
        
        internal static string _1f132767_d57a_42f0_83d8_cdb153551e4b {
            get {
                return ResourceManager.GetString("1f132767-d57a-42f0-83d8-cdb153551e4b", resourceCulture);
            }
        }
        
        internal static string _1f193c52_48c7_4e6a_ab0e_d530c47ee2bc {
            get {
                return ResourceManager.GetString("1f193c52-48c7-4e6a-ab0e-d530c47ee2bc", resourceCulture);
            }
        }
        
        internal static string _1f1a3803_bfa2_4ce6_aed3_faa1e201581d {
            get {
                return ResourceManager.GetString("1f1a3803-bfa2-4ce6-aed3-faa1e201581d", resourceCulture);
            }
        }
        
        internal static string _1f1c6d06_d58b_4830_8259_576095933512 {
            get {
                return ResourceManager.GetString("1f1c6d06-d58b-4830-8259-576095933512", resourceCulture);
            }
        }
        
        internal static string _1f28c3be_a255_4302_982a_604cc9fa5e00 {
            get {
                return ResourceManager.GetString("1f28c3be-a255-4302-982a-604cc9fa5e00", resourceCulture);
            }
        }
        
        internal static string _1f2ae794_43ef_4503_967c_df3704c83680 {
            get {
                return ResourceManager.GetString("1f2ae794-43ef-4503-967c-df3704c83680", resourceCulture);
            }
        }
        
        internal static string _1f2af20f_e7f5_4378_8060_2743167a0d4a {
            get {
                return ResourceManager.GetString("1f2af20f-e7f5-4378-8060-2743167a0d4a", resourceCulture);
            }
        }
        
        internal static string _1f2b0e42_a804_40c6_a3dd_6e8b2c5e954e {
            get {
                return ResourceManager.GetString("1f2b0e42-a804-40c6-a3dd-6e8b2c5e954e", resourceCulture);
            }
        }
        
        internal static string _1f2f9f5e_c7d1_41c0_ae73_fc693096e7a2 {
            get {
                return ResourceManager.GetString("1f2f9f5e-c7d1-41c0-ae73-fc693096e7a2", resourceCulture);
            }
        }
        
        internal static string _1f3e2520_ff21_47b5_8ab3_364b141e4c1e {
            get {
                return ResourceManager.GetString("1f3e2520-ff21-47b5-8ab3-364b141e4c1e", resourceCulture);
            }
        }
        
        internal static string _1f5c6745_8c95_4413_8eb2_fbd9f167fb10 {
            get {
                return ResourceManager.GetString("1f5c6745-8c95-4413-8eb2-fbd9f167fb10", resourceCulture);
            }
        }
        
        internal static string _1f62ae8e_ed6b_4c6b_bd72_fdf4593f9071 {
            get {
                return ResourceManager.GetString("1f62ae8e-ed6b-4c6b-bd72-fdf4593f9071", resourceCulture);
            }
        }
        
        internal static string _1f6576eb_0827_49b2_ab93_e3d3b837be60 {
            get {
                return ResourceManager.GetString("1f6576eb-0827-49b2-ab93-e3d3b837be60", resourceCulture);
            }
        }
        
        internal static string _1f6c4200_faa2_4ddf_a36e_40ae868d0f36 {
            get {
                return ResourceManager.GetString("1f6c4200-faa2-4ddf-a36e-40ae868d0f36", resourceCulture);
            }
        }
        
        internal static string _1f6e075e_104c_4a81_88b7_150dc09f42d1 {
            get {
                return ResourceManager.GetString("1f6e075e-104c-4a81-88b7-150dc09f42d1", resourceCulture);
            }
        }
        
        internal static string _1f73c0d1_99ca_4c8e_9532_e6e984f71ab6 {
            get {
                return ResourceManager.GetString("1f73c0d1-99ca-4c8e-9532-e6e984f71ab6", resourceCulture);
            }
        }
        
        internal static string _1f75c0e1_3a71_44f5_910d_2d869d96ece3 {
            get {
                return ResourceManager.GetString("1f75c0e1-3a71-44f5-910d-2d869d96ece3", resourceCulture);
            }
        }
        
        internal static string _1f7e1ac3_6b8b_4da3_bc2d_fc910449a555 {
            get {
                return ResourceManager.GetString("1f7e1ac3-6b8b-4da3-bc2d-fc910449a555", resourceCulture);
            }
        }
        
        internal static string _1f81e1eb_2691_469a_88af_b945bc7e9b1a {
            get {
                return ResourceManager.GetString("1f81e1eb-2691-469a-88af-b945bc7e9b1a", resourceCulture);
            }
        }
        
        internal static string _1f88b789_ad0e_4d9c_b129_d92e5572079a {
            get {
                return ResourceManager.GetString("1f88b789-ad0e-4d9c-b129-d92e5572079a", resourceCulture);
            }
        }
        
        internal static string _1f8f3c76_084d_4bf8_b6ac_6a1f550d572d {
            get {
                return ResourceManager.GetString("1f8f3c76-084d-4bf8-b6ac-6a1f550d572d", resourceCulture);
            }
        }
        
        internal static string _1f8fd756_d51c_4bf6_a0e9_d19669052456 {
            get {
                return ResourceManager.GetString("1f8fd756-d51c-4bf6-a0e9-d19669052456", resourceCulture);
            }
        }
        
        internal static string _1f9620e6_ba97_4420_bb8a_a60f5ed7c304 {
            get {
                return ResourceManager.GetString("1f9620e6-ba97-4420-bb8a-a60f5ed7c304", resourceCulture);
            }
        }
        
        internal static string _1f9ea27e_6980_43d5_b303_c42fd499d136 {
            get {
                return ResourceManager.GetString("1f9ea27e-6980-43d5-b303-c42fd499d136", resourceCulture);
            }
        }
        
        internal static string _1f9fded3_e833_43d9_a146_912b558fd49d {
            get {
                return ResourceManager.GetString("1f9fded3-e833-43d9-a146-912b558fd49d", resourceCulture);
            }
        }
        
        internal static string _1fc23ad5_f0d2_449e_9174_926121c7e134 {
            get {
                return ResourceManager.GetString("1fc23ad5-f0d2-449e-9174-926121c7e134", resourceCulture);
            }
        }
        
        internal static string _1fc40d51_cb1c_4fb9_ac4e_61030519720b {
            get {
                return ResourceManager.GetString("1fc40d51-cb1c-4fb9-ac4e-61030519720b", resourceCulture);
            }
        }
        
        internal static string _1fc54bc3_40f5_4788_8bfb_597dedb029e4 {
            get {
                return ResourceManager.GetString("1fc54bc3-40f5-4788-8bfb-597dedb029e4", resourceCulture);
            }
        }
        
        internal static string _1fc743c3_d6e3_44b7_9424_540e6c663cb3 {
            get {
                return ResourceManager.GetString("1fc743c3-d6e3-44b7-9424-540e6c663cb3", resourceCulture);
            }
        }
        
        internal static string _1fca5a51_9c81_43fe_a215_0da4274022f1 {
            get {
                return ResourceManager.GetString("1fca5a51-9c81-43fe-a215-0da4274022f1", resourceCulture);
            }
        }
        
        internal static string _1fcf7d0a_26ba_4785_a299_45c7fee780ee {
            get {
                return ResourceManager.GetString("1fcf7d0a-26ba-4785-a299-45c7fee780ee", resourceCulture);
            }
        }
        
        internal static string _1fd61050_fdcc_446d_87d9_a2388af80a80 {
            get {
                return ResourceManager.GetString("1fd61050-fdcc-446d-87d9-a2388af80a80", resourceCulture);
            }
        }
        
        internal static string _1fdbda1e_f8a5_4d6a_9c26_ce63244c7d36 {
            get {
                return ResourceManager.GetString("1fdbda1e-f8a5-4d6a-9c26-ce63244c7d36", resourceCulture);
            }
        }
        
        internal static string _1fe481cc_c8bc_4b2f_8d03_1bb02b42e850 {
            get {
                return ResourceManager.GetString("1fe481cc-c8bc-4b2f-8d03-1bb02b42e850", resourceCulture);
            }
        }
        
        internal static string _1fe5cbd4_9eb2_46f7_8c56_60ded6a37792 {
            get {
                return ResourceManager.GetString("1fe5cbd4-9eb2-46f7-8c56-60ded6a37792", resourceCulture);
            }
        }
        
        internal static string _1feb55a0_7e44_4d2f_ae9a_64cb2778e238 {
            get {
                return ResourceManager.GetString("1feb55a0-7e44-4d2f-ae9a-64cb2778e238", resourceCulture);
            }
        }
        
        internal static string _1febb526_0463_46e2_87ef_3f786cc356d6 {
            get {
                return ResourceManager.GetString("1febb526-0463-46e2-87ef-3f786cc356d6", resourceCulture);
            }
        }
        
        internal static string _1fef25ec_fb80_410f_9ae6_fab306b51d82 {
            get {
                return ResourceManager.GetString("1fef25ec-fb80-410f-9ae6-fab306b51d82", resourceCulture);
            }
        }
        
        internal static string _1ff332d0_f3cd_44da_8b52_119e739fe88c {
            get {
                return ResourceManager.GetString("1ff332d0-f3cd-44da-8b52-119e739fe88c", resourceCulture);
            }
        }
        
        internal static string _1ff78803_ba95_410f_b229_0e1ab1c708b1 {
            get {
                return ResourceManager.GetString("1ff78803-ba95-410f-b229-0e1ab1c708b1", resourceCulture);
            }
        }
        
        internal static string _1ffd1420_16a9_4440_9085_dbe9c45fbb6b {
            get {
                return ResourceManager.GetString("1ffd1420-16a9-4440-9085-dbe9c45fbb6b", resourceCulture);
            }
        }
        
        internal static string _2001fce7_ff86_47da_89df_1d98c3ba746a {
            get {
                return ResourceManager.GetString("2001fce7-ff86-47da-89df-1d98c3ba746a", resourceCulture);
            }
        }
        
        internal static string _20066147_60e5_43eb_b4e7_d3f865fa37df {
            get {
                return ResourceManager.GetString("20066147-60e5-43eb-b4e7-d3f865fa37df", resourceCulture);
            }
        }
        
        internal static string _2008677d_11ec_4e48_b0ed_83bbfec1fcff {
            get {
                return ResourceManager.GetString("2008677d-11ec-4e48-b0ed-83bbfec1fcff", resourceCulture);
            }
        }
        
        internal static string _200c7879_75fa_47c5_8016_b9a97baae05a {
            get {
                return ResourceManager.GetString("200c7879-75fa-47c5-8016-b9a97baae05a", resourceCulture);
            }
        }
        
        internal static string _200c8be2_c673_4b4e_842a_090285cc5a48 {
            get {
                return ResourceManager.GetString("200c8be2-c673-4b4e-842a-090285cc5a48", resourceCulture);
            }
        }
        
        internal static string _200fc477_6323_4782_acd2_479a07b314b6 {
            get {
                return ResourceManager.GetString("200fc477-6323-4782-acd2-479a07b314b6", resourceCulture);
            }
        }
        
        internal static string _200ffaf8_f432_4c03_9079_a8b3081f88f2 {
            get {
                return ResourceManager.GetString("200ffaf8-f432-4c03-9079-a8b3081f88f2", resourceCulture);
            }
        }
        
        internal static string _201154dc_8094_45ea_960d_76219c10619b {
            get {
                return ResourceManager.GetString("201154dc-8094-45ea-960d-76219c10619b", resourceCulture);
            }
        }
        
        internal static string _201db6fa_9669_4aaa_89a3_c93b0b53382c {
            get {
                return ResourceManager.GetString("201db6fa-9669-4aaa-89a3-c93b0b53382c", resourceCulture);
            }
        }
        
        internal static string _201ef6c7_0080_42e2_b536_8f64c4dffd63 {
            get {
                return ResourceManager.GetString("201ef6c7-0080-42e2-b536-8f64c4dffd63", resourceCulture);
            }
        }
        
        internal static string _20229183_d066_4660_b0b2_e153d7cc2ba2 {
            get {
                return ResourceManager.GetString("20229183-d066-4660-b0b2-e153d7cc2ba2", resourceCulture);
            }
        }
        
        internal static string _2039e3f8_d4a8_44fc_8da7_afeaf1a32264 {
            get {
                return ResourceManager.GetString("2039e3f8-d4a8-44fc-8da7-afeaf1a32264", resourceCulture);
            }
        }
        
        internal static string _203da161_63ed_4337_b90a_904a67364866 {
            get {
                return ResourceManager.GetString("203da161-63ed-4337-b90a-904a67364866", resourceCulture);
            }
        }
        
        internal static string _203ea7a6_cbf7_40b6_921f_06ab7f9b820a {
            get {
                return ResourceManager.GetString("203ea7a6-cbf7-40b6-921f-06ab7f9b820a", resourceCulture);
            }
        }
        
        internal static string _20437353_2ea6_4f3c_a91a_de2929b0ac59 {
            get {
                return ResourceManager.GetString("20437353-2ea6-4f3c-a91a-de2929b0ac59", resourceCulture);
            }
        }
        
        internal static string _20468373_1102_4a3a_b0c4_f8eeeb13882e {
            get {
                return ResourceManager.GetString("20468373-1102-4a3a-b0c4-f8eeeb13882e", resourceCulture);
            }
        }
        
        internal static string _204ba51c_06cd_432c_816d_fe163932fd8c {
            get {
                return ResourceManager.GetString("204ba51c-06cd-432c-816d-fe163932fd8c", resourceCulture);
            }
        }
        
        internal static string _204c7b0b_dfb2_4a3e_a1cf_0e779627113d {
            get {
                return ResourceManager.GetString("204c7b0b-dfb2-4a3e-a1cf-0e779627113d", resourceCulture);
            }
        }
        
        internal static string _205198c6_f2f0_4ccb_9c03_74d961240ab6 {
            get {
                return ResourceManager.GetString("205198c6-f2f0-4ccb-9c03-74d961240ab6", resourceCulture);
            }
        }
        
        internal static string _20648d45_008a_49e8_b888_a3879fbecacc {
            get {
                return ResourceManager.GetString("20648d45-008a-49e8-b888-a3879fbecacc", resourceCulture);
            }
        }
        
        internal static string _206a72b3_b3f3_4cde_a17d_63e6686ce4fe {
            get {
                return ResourceManager.GetString("206a72b3-b3f3-4cde-a17d-63e6686ce4fe", resourceCulture);
            }
        }
        
        internal static string _207ea7c2_5c2e_4939_96ae_ed26c001281f {
            get {
                return ResourceManager.GetString("207ea7c2-5c2e-4939-96ae-ed26c001281f", resourceCulture);
            }
        }
        
        internal static string _20839c48_45f5_434e_a8e6_e19843a9d195 {
            get {
                return ResourceManager.GetString("20839c48-45f5-434e-a8e6-e19843a9d195", resourceCulture);
            }
        }
        
        internal static string _208671ac_89f5_4f25_b7b0_ecd972eb831f {
            get {
                return ResourceManager.GetString("208671ac-89f5-4f25-b7b0-ecd972eb831f", resourceCulture);
            }
        }
        
        internal static string _20997153_8104_46eb_b9f5_2bafef84ddbb {
            get {
                return ResourceManager.GetString("20997153-8104-46eb-b9f5-2bafef84ddbb", resourceCulture);
            }
        }
        
        internal static string _20a2bc09_70bf_405f_a065_5b2a62358a95 {
            get {
                return ResourceManager.GetString("20a2bc09-70bf-405f-a065-5b2a62358a95", resourceCulture);
            }
        }
        
        internal static string _20a2fce3_a593_4b1c_8a1f_c069a27acd5c {
            get {
                return ResourceManager.GetString("20a2fce3-a593-4b1c-8a1f-c069a27acd5c", resourceCulture);
            }
        }
        
        internal static string _20a3787f_74ca_49ef_9304_ac419000e179 {
            get {
                return ResourceManager.GetString("20a3787f-74ca-49ef-9304-ac419000e179", resourceCulture);
            }
        }
        
        internal static string _20a4bb30_338b_4c03_a010_019bd46edce5 {
            get {
                return ResourceManager.GetString("20a4bb30-338b-4c03-a010-019bd46edce5", resourceCulture);
            }
        }
        
        internal static string _20b15040_7efc_47e8_8c8d_0120ec1457e2 {
            get {
                return ResourceManager.GetString("20b15040-7efc-47e8-8c8d-0120ec1457e2", resourceCulture);
            }
        }
        
        internal static string _20b3af37_adcd_46ac_a9ca_d98a7c43ab4d {
            get {
                return ResourceManager.GetString("20b3af37-adcd-46ac-a9ca-d98a7c43ab4d", resourceCulture);
            }
        }
        
        internal static string _20b4ee8f_2114_44c7_822f_cf4b5993af1e {
            get {
                return ResourceManager.GetString("20b4ee8f-2114-44c7-822f-cf4b5993af1e", resourceCulture);
            }
        }
        
        internal static string _20b83d4a_9464_4ae4_bc0f_7a95ea641300 {
            get {
                return ResourceManager.GetString("20b83d4a-9464-4ae4-bc0f-7a95ea641300", resourceCulture);
            }
        }
        
        internal static string _20b93f2b_b5ec_48f9_8b3a_ebc0c18c6286 {
            get {
                return ResourceManager.GetString("20b93f2b-b5ec-48f9-8b3a-ebc0c18c6286", resourceCulture);
            }
        }
        
        internal static string _20ba3144_2616_49c2_9d87_9d88c67e5a62 {
            get {
                return ResourceManager.GetString("20ba3144-2616-49c2-9d87-9d88c67e5a62", resourceCulture);
            }
        }
        
        internal static string _20c0c908_8d19_4264_853d_1817073f205e {
            get {
                return ResourceManager.GetString("20c0c908-8d19-4264-853d-1817073f205e", resourceCulture);
            }
        }
        
        internal static string _20caaa62_5f04_4e30_8d1d_146ecfb6ebf6 {
            get {
                return ResourceManager.GetString("20caaa62-5f04-4e30-8d1d-146ecfb6ebf6", resourceCulture);
            }
        }
        
        internal static string _20cc7601_c555_4c0c_bbae_40efd8d54fab {
            get {
                return ResourceManager.GetString("20cc7601-c555-4c0c-bbae-40efd8d54fab", resourceCulture);
            }
        }
        
        internal static string _20d489cf_cc6c_4947_9e16_2f692268dbf5 {
            get {
                return ResourceManager.GetString("20d489cf-cc6c-4947-9e16-2f692268dbf5", resourceCulture);
            }
        }
        
        internal static string _20d6462a_5a74_41a5_9408_9794de4abeb0 {
            get {
                return ResourceManager.GetString("20d6462a-5a74-41a5-9408-9794de4abeb0", resourceCulture);
            }
        }
        
        internal static string _20dcd329_5390_4704_b1a1_720bdbd59a96 {
            get {
                return ResourceManager.GetString("20dcd329-5390-4704-b1a1-720bdbd59a96", resourceCulture);
            }
        }
    }
}
