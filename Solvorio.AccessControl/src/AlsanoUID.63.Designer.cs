namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string f3caeffa_7694_465b_a1a8_b2751db4f607 {
            get {
                return ResourceManager.GetString("f3caeffa-7694-465b-a1a8-b2751db4f607", resourceCulture);
            }
        }
        
        internal static string f3cd05c4_453c_4fc2_8a59_4c7089db3453 {
            get {
                return ResourceManager.GetString("f3cd05c4-453c-4fc2-8a59-4c7089db3453", resourceCulture);
            }
        }
        
        internal static string f3cf13b7_5bf8_4441_94a9_364df1d791be {
            get {
                return ResourceManager.GetString("f3cf13b7-5bf8-4441-94a9-364df1d791be", resourceCulture);
            }
        }
        
        internal static string f3d30dfe_fc7c_4b44_9a21_d3bd025762ac {
            get {
                return ResourceManager.GetString("f3d30dfe-fc7c-4b44-9a21-d3bd025762ac", resourceCulture);
            }
        }
        
        internal static string f3d4b891_9406_4688_8f4a_33e49d2b9286 {
            get {
                return ResourceManager.GetString("f3d4b891-9406-4688-8f4a-33e49d2b9286", resourceCulture);
            }
        }
        
        internal static string f3d4e53e_adb5_40c9_81f3_cccc9649f1fd {
            get {
                return ResourceManager.GetString("f3d4e53e-adb5-40c9-81f3-cccc9649f1fd", resourceCulture);
            }
        }
        
        internal static string f3e0b6e1_4240_44a6_a7bc_902319b4399b {
            get {
                return ResourceManager.GetString("f3e0b6e1-4240-44a6-a7bc-902319b4399b", resourceCulture);
            }
        }
        
        internal static string f3e30c80_09e5_4a4d_a730_52179f8b8d06 {
            get {
                return ResourceManager.GetString("f3e30c80-09e5-4a4d-a730-52179f8b8d06", resourceCulture);
            }
        }
        
        internal static string f3f25a1b_0567_4646_800b_2fa328151577 {
            get {
                return ResourceManager.GetString("f3f25a1b-0567-4646-800b-2fa328151577", resourceCulture);
            }
        }
        
        internal static string f3f4d42a_180c_4143_85b1_8dd52daea26b {
            get {
                return ResourceManager.GetString("f3f4d42a-180c-4143-85b1-8dd52daea26b", resourceCulture);
            }
        }
        
        internal static string f3ffdb35_60c2_4697_b074_c6d2b759aa5e {
            get {
                return ResourceManager.GetString("f3ffdb35-60c2-4697-b074-c6d2b759aa5e", resourceCulture);
            }
        }
        
        internal static string f401060f_fa32_493e_8d62_4d76dbf1da08 {
            get {
                return ResourceManager.GetString("f401060f-fa32-493e-8d62-4d76dbf1da08", resourceCulture);
            }
        }
        
        internal static string f402f009_f663_4bc0_9410_25a549bc5d70 {
            get {
                return ResourceManager.GetString("f402f009-f663-4bc0-9410-25a549bc5d70", resourceCulture);
            }
        }
        
        internal static string f4033160_22a3_4883_b817_94f68843dabc {
            get {
                return ResourceManager.GetString("f4033160-22a3-4883-b817-94f68843dabc", resourceCulture);
            }
        }
        
        internal static string f417fc0d_7f8c_440f_9e11_37895350dd10 {
            get {
                return ResourceManager.GetString("f417fc0d-7f8c-440f-9e11-37895350dd10", resourceCulture);
            }
        }
        
        internal static string f41bb9b1_a026_4a1e_9631_22e53bef52ce {
            get {
                return ResourceManager.GetString("f41bb9b1-a026-4a1e-9631-22e53bef52ce", resourceCulture);
            }
        }
        
        internal static string f41d53d1_e7c1_44d8_8e82_251094aaebd7 {
            get {
                return ResourceManager.GetString("f41d53d1-e7c1-44d8-8e82-251094aaebd7", resourceCulture);
            }
        }
        
        internal static string f42451e0_0b30_48fa_9fc3_93fb20d73384 {
            get {
                return ResourceManager.GetString("f42451e0-0b30-48fa-9fc3-93fb20d73384", resourceCulture);
            }
        }
        
        internal static string f43391d9_fa95_4ea7_a94d_4a5ed34d3a9d {
            get {
                return ResourceManager.GetString("f43391d9-fa95-4ea7-a94d-4a5ed34d3a9d", resourceCulture);
            }
        }
        
        internal static string f45a72e6_7520_4a23_b3b4_18ba7773f0f6 {
            get {
                return ResourceManager.GetString("f45a72e6-7520-4a23-b3b4-18ba7773f0f6", resourceCulture);
            }
        }
        
        internal static string f45b8b40_1793_465e_a468_b6a41d1c7767 {
            get {
                return ResourceManager.GetString("f45b8b40-1793-465e-a468-b6a41d1c7767", resourceCulture);
            }
        }
        
        internal static string f45d6139_4b8d_41da_b75a_02bf408acdaa {
            get {
                return ResourceManager.GetString("f45d6139-4b8d-41da-b75a-02bf408acdaa", resourceCulture);
            }
        }
        
        internal static string f4669f3d_d8c2_4134_a4ab_07ae720baf5d {
            get {
                return ResourceManager.GetString("f4669f3d-d8c2-4134-a4ab-07ae720baf5d", resourceCulture);
            }
        }
        
        internal static string f4790dc2_cae3_449e_9b01_4e3356332185 {
            get {
                return ResourceManager.GetString("f4790dc2-cae3-449e-9b01-4e3356332185", resourceCulture);
            }
        }
        
        internal static string f47bcd66_0d1c_4c34_bb92_f72f83f0495f {
            get {
                return ResourceManager.GetString("f47bcd66-0d1c-4c34-bb92-f72f83f0495f", resourceCulture);
            }
        }
        
        internal static string f47d3536_5f79_48e3_b20b_354a7291f577 {
            get {
                return ResourceManager.GetString("f47d3536-5f79-48e3-b20b-354a7291f577", resourceCulture);
            }
        }
        
        internal static string f48534f4_1079_4a57_bbce_3ac2969c8e70 {
            get {
                return ResourceManager.GetString("f48534f4-1079-4a57-bbce-3ac2969c8e70", resourceCulture);
            }
        }
        
        internal static string f4876caf_dfbe_4530_819c_726b76d4a500 {
            get {
                return ResourceManager.GetString("f4876caf-dfbe-4530-819c-726b76d4a500", resourceCulture);
            }
        }
        
        internal static string f48dcfdc_f5f0_4fe6_830e_2c3c963f4fb6 {
            get {
                return ResourceManager.GetString("f48dcfdc-f5f0-4fe6-830e-2c3c963f4fb6", resourceCulture);
            }
        }
        
        internal static string f498a9d5_aa62_45c4_8d03_0d74c5f435f0 {
            get {
                return ResourceManager.GetString("f498a9d5-aa62-45c4-8d03-0d74c5f435f0", resourceCulture);
            }
        }
        
        internal static string f499b9df_1aa5_4a5e_babe_1abdb73f4348 {
            get {
                return ResourceManager.GetString("f499b9df-1aa5-4a5e-babe-1abdb73f4348", resourceCulture);
            }
        }
        
        internal static string f49ec5b5_a554_410c_98f0_de19992a888e {
            get {
                return ResourceManager.GetString("f49ec5b5-a554-410c-98f0-de19992a888e", resourceCulture);
            }
        }
        
        internal static string f4a138e4_8d00_42a8_9642_77f0ab97448c {
            get {
                return ResourceManager.GetString("f4a138e4-8d00-42a8-9642-77f0ab97448c", resourceCulture);
            }
        }
        
        internal static string f4a3b629_38e1_405a_b19b_afe8dd7df369 {
            get {
                return ResourceManager.GetString("f4a3b629-38e1-405a-b19b-afe8dd7df369", resourceCulture);
            }
        }
        
        internal static string f4a96883_598c_4827_a941_70d85eef27d1 {
            get {
                return ResourceManager.GetString("f4a96883-598c-4827-a941-70d85eef27d1", resourceCulture);
            }
        }
        
        internal static string f4ad0463_8340_46ab_8369_b4af9560d681 {
            get {
                return ResourceManager.GetString("f4ad0463-8340-46ab-8369-b4af9560d681", resourceCulture);
            }
        }
        
        internal static string f4ae9f86_a737_4954_ad24_df0407451b86 {
            get {
                return ResourceManager.GetString("f4ae9f86-a737-4954-ad24-df0407451b86", resourceCulture);
            }
        }
        
        internal static string f4b02a88_0f6a_4f94_854d_4a0c8ee08205 {
            get {
                return ResourceManager.GetString("f4b02a88-0f6a-4f94-854d-4a0c8ee08205", resourceCulture);
            }
        }
        
        internal static string f4b3cf85_e569_48c4_87f5_91fe1eff010e {
            get {
                return ResourceManager.GetString("f4b3cf85-e569-48c4-87f5-91fe1eff010e", resourceCulture);
            }
        }
        
        internal static string f4bbd585_fde1_4602_a326_2a37d4597cbc {
            get {
                return ResourceManager.GetString("f4bbd585-fde1-4602-a326-2a37d4597cbc", resourceCulture);
            }
        }
        
        internal static string f4bc3b9b_39a4_422e_bae1_fb1c6f4d0226 {
            get {
                return ResourceManager.GetString("f4bc3b9b-39a4-422e-bae1-fb1c6f4d0226", resourceCulture);
            }
        }
        
        internal static string f4bf3391_dce6_4463_bd52_cab595ca7294 {
            get {
                return ResourceManager.GetString("f4bf3391-dce6-4463-bd52-cab595ca7294", resourceCulture);
            }
        }
        
        internal static string f4c677f7_ed11_476b_ae72_d45f6fc27516 {
            get {
                return ResourceManager.GetString("f4c677f7-ed11-476b-ae72-d45f6fc27516", resourceCulture);
            }
        }
        
        internal static string f4c6ae78_c774_406a_baa7_ad151a3fc97f {
            get {
                return ResourceManager.GetString("f4c6ae78-c774-406a-baa7-ad151a3fc97f", resourceCulture);
            }
        }
        
        internal static string f4cbac78_2990_453a_a6e9_06a9db05648b {
            get {
                return ResourceManager.GetString("f4cbac78-2990-453a-a6e9-06a9db05648b", resourceCulture);
            }
        }
        
        internal static string f4ccc53a_7883_4a6d_b528_8e293da870f3 {
            get {
                return ResourceManager.GetString("f4ccc53a-7883-4a6d-b528-8e293da870f3", resourceCulture);
            }
        }
        
        internal static string f4d318d6_31ff_4b2b_95cc_83bdbe97cd53 {
            get {
                return ResourceManager.GetString("f4d318d6-31ff-4b2b-95cc-83bdbe97cd53", resourceCulture);
            }
        }
        
        internal static string f4d7156f_a62f_429f_b016_26dd50f6c203 {
            get {
                return ResourceManager.GetString("f4d7156f-a62f-429f-b016-26dd50f6c203", resourceCulture);
            }
        }
        
        internal static string f4e05ac7_e5b7_4dbe_95cc_c21a2b04c0be {
            get {
                return ResourceManager.GetString("f4e05ac7-e5b7-4dbe-95cc-c21a2b04c0be", resourceCulture);
            }
        }
        
        internal static string f4e22563_e5e4_4559_b6eb_53374fadeae4 {
            get {
                return ResourceManager.GetString("f4e22563-e5e4-4559-b6eb-53374fadeae4", resourceCulture);
            }
        }
        
        internal static string f4e8d737_41e8_4c5d_b09f_4ca86caff9b5 {
            get {
                return ResourceManager.GetString("f4e8d737-41e8-4c5d-b09f-4ca86caff9b5", resourceCulture);
            }
        }
        
        internal static string f4f125f3_c668_4944_8b5d_a65adf0ba8af {
            get {
                return ResourceManager.GetString("f4f125f3-c668-4944-8b5d-a65adf0ba8af", resourceCulture);
            }
        }
        
        internal static string f4f473d6_b433_4ffd_89a0_edd7dfb90a56 {
            get {
                return ResourceManager.GetString("f4f473d6-b433-4ffd-89a0-edd7dfb90a56", resourceCulture);
            }
        }
        
        internal static string f4f7aaf8_5f16_41a6_82ce_241187332bef {
            get {
                return ResourceManager.GetString("f4f7aaf8-5f16-41a6-82ce-241187332bef", resourceCulture);
            }
        }
        
        internal static string f4f8bb43_0418_4bd6_89be_1d4964399c68 {
            get {
                return ResourceManager.GetString("f4f8bb43-0418-4bd6-89be-1d4964399c68", resourceCulture);
            }
        }
        
        internal static string f4fafd20_ab0e_423c_8a12_ff4d9f0b58b4 {
            get {
                return ResourceManager.GetString("f4fafd20-ab0e-423c-8a12-ff4d9f0b58b4", resourceCulture);
            }
        }
        
        internal static string f4fcc598_13dc_4e0e_a3bd_4d6bf2b4c851 {
            get {
                return ResourceManager.GetString("f4fcc598-13dc-4e0e-a3bd-4d6bf2b4c851", resourceCulture);
            }
        }
        
        internal static string f50b70a5_c6dc_44fa_90a3_f86fa703f957 {
            get {
                return ResourceManager.GetString("f50b70a5-c6dc-44fa-90a3-f86fa703f957", resourceCulture);
            }
        }
        
        internal static string f5139758_eeaf_40c7_9000_b0fc272c1574 {
            get {
                return ResourceManager.GetString("f5139758-eeaf-40c7-9000-b0fc272c1574", resourceCulture);
            }
        }
        
        internal static string f5169dac_5915_4711_afb7_dc90ee5da68e {
            get {
                return ResourceManager.GetString("f5169dac-5915-4711-afb7-dc90ee5da68e", resourceCulture);
            }
        }
        
        internal static string f5195168_c107_4ce2_8e5a_6b71e9ab6a29 {
            get {
                return ResourceManager.GetString("f5195168-c107-4ce2-8e5a-6b71e9ab6a29", resourceCulture);
            }
        }
        
        internal static string f519cf73_abf7_43d2_ba7f_5b4304b752ea {
            get {
                return ResourceManager.GetString("f519cf73-abf7-43d2-ba7f-5b4304b752ea", resourceCulture);
            }
        }
        
        internal static string f51d1682_7072_42fd_b507_631c20d65d17 {
            get {
                return ResourceManager.GetString("f51d1682-7072-42fd-b507-631c20d65d17", resourceCulture);
            }
        }
        
        internal static string f51dc30b_c92a_478c_858e_7082678eb70c {
            get {
                return ResourceManager.GetString("f51dc30b-c92a-478c-858e-7082678eb70c", resourceCulture);
            }
        }
        
        internal static string f527b9e8_4e16_4e59_a3f2_77158f794b67 {
            get {
                return ResourceManager.GetString("f527b9e8-4e16-4e59-a3f2-77158f794b67", resourceCulture);
            }
        }
        
        internal static string f527f7a9_ce5c_4e14_84cb_b7ccda6c2d49 {
            get {
                return ResourceManager.GetString("f527f7a9-ce5c-4e14-84cb-b7ccda6c2d49", resourceCulture);
            }
        }
        
        internal static string f52845e6_7be2_4ed7_bda8_9f74c5afda1f {
            get {
                return ResourceManager.GetString("f52845e6-7be2-4ed7-bda8-9f74c5afda1f", resourceCulture);
            }
        }
        
        internal static string f5320f8a_5de7_49af_a285_420849fd99bd {
            get {
                return ResourceManager.GetString("f5320f8a-5de7-49af-a285-420849fd99bd", resourceCulture);
            }
        }
        
        internal static string f541ebe3_81c4_4223_b89d_b07d88abe741 {
            get {
                return ResourceManager.GetString("f541ebe3-81c4-4223-b89d-b07d88abe741", resourceCulture);
            }
        }
        
        internal static string f543c846_98e7_4f66_97d5_070c48a4757e {
            get {
                return ResourceManager.GetString("f543c846-98e7-4f66-97d5-070c48a4757e", resourceCulture);
            }
        }
        
        internal static string f545938b_8493_4f31_a11b_a9a176cfac24 {
            get {
                return ResourceManager.GetString("f545938b-8493-4f31-a11b-a9a176cfac24", resourceCulture);
            }
        }
        
        internal static string f54e0b5d_4058_4ae2_bc6f_23cee0a2ac8a {
            get {
                return ResourceManager.GetString("f54e0b5d-4058-4ae2-bc6f-23cee0a2ac8a", resourceCulture);
            }
        }
        
        internal static string f553051e_767b_46a7_a0c9_8268724e5503 {
            get {
                return ResourceManager.GetString("f553051e-767b-46a7-a0c9-8268724e5503", resourceCulture);
            }
        }
        
        internal static string f5557c03_f840_4a4d_bad2_e348baae980c {
            get {
                return ResourceManager.GetString("f5557c03-f840-4a4d-bad2-e348baae980c", resourceCulture);
            }
        }
        
        internal static string f555ad61_1940_4b6d_8b02_d38009be654c {
            get {
                return ResourceManager.GetString("f555ad61-1940-4b6d-8b02-d38009be654c", resourceCulture);
            }
        }
        
        internal static string f56228cd_9005_4d5c_891d_a118ace431e0 {
            get {
                return ResourceManager.GetString("f56228cd-9005-4d5c-891d-a118ace431e0", resourceCulture);
            }
        }
        
        internal static string f56534dc_3c0b_4115_be76_ea66957fc7f6 {
            get {
                return ResourceManager.GetString("f56534dc-3c0b-4115-be76-ea66957fc7f6", resourceCulture);
            }
        }
        
        internal static string f56d7c3d_613f_4caa_81e2_389a5664b75f {
            get {
                return ResourceManager.GetString("f56d7c3d-613f-4caa-81e2-389a5664b75f", resourceCulture);
            }
        }
        
        internal static string f5777815_e6d4_466d_aa59_5cb35b12390b {
            get {
                return ResourceManager.GetString("f5777815-e6d4-466d-aa59-5cb35b12390b", resourceCulture);
            }
        }
        
        internal static string f57ace3c_272f_4737_aff9_44af13efa77c {
            get {
                return ResourceManager.GetString("f57ace3c-272f-4737-aff9-44af13efa77c", resourceCulture);
            }
        }
        
        internal static string f57c41e0_ed60_42a4_8f06_9fd5f8ea7482 {
            get {
                return ResourceManager.GetString("f57c41e0-ed60-42a4-8f06-9fd5f8ea7482", resourceCulture);
            }
        }
        
        internal static string f5846b00_d929_46eb_a094_df18c99c8ce8 {
            get {
                return ResourceManager.GetString("f5846b00-d929-46eb-a094-df18c99c8ce8", resourceCulture);
            }
        }
        
        internal static string f58e1045_3155_4ecd_8d07_e5432c9871fd {
            get {
                return ResourceManager.GetString("f58e1045-3155-4ecd-8d07-e5432c9871fd", resourceCulture);
            }
        }
        
        internal static string f591de3d_98cb_47fe_bf23_c1d85898aaf2 {
            get {
                return ResourceManager.GetString("f591de3d-98cb-47fe-bf23-c1d85898aaf2", resourceCulture);
            }
        }
        
        internal static string f5977d0d_465a_4aee_ad55_9b170bea7b0e {
            get {
                return ResourceManager.GetString("f5977d0d-465a-4aee-ad55-9b170bea7b0e", resourceCulture);
            }
        }
        
        internal static string f59a9d29_4aff_492e_a08f_c3b55a832d1f {
            get {
                return ResourceManager.GetString("f59a9d29-4aff-492e-a08f-c3b55a832d1f", resourceCulture);
            }
        }
        
        internal static string f5a393c2_7ea2_4cb2_9323_03619f838fbd {
            get {
                return ResourceManager.GetString("f5a393c2-7ea2-4cb2-9323-03619f838fbd", resourceCulture);
            }
        }
        
        internal static string f5a4b6e4_cb64_4090_a85c_0f2b5b39e2ce {
            get {
                return ResourceManager.GetString("f5a4b6e4-cb64-4090-a85c-0f2b5b39e2ce", resourceCulture);
            }
        }
        
        internal static string f5a64abb_dde2_481e_b6a6_8c2de49b949e {
            get {
                return ResourceManager.GetString("f5a64abb-dde2-481e-b6a6-8c2de49b949e", resourceCulture);
            }
        }
        
        internal static string f5a9e46f_7088_44d1_ad08_bb986dcdf12c {
            get {
                return ResourceManager.GetString("f5a9e46f-7088-44d1-ad08-bb986dcdf12c", resourceCulture);
            }
        }
        
        internal static string f5ae0dc7_175a_4279_954a_7b21ad352233 {
            get {
                return ResourceManager.GetString("f5ae0dc7-175a-4279-954a-7b21ad352233", resourceCulture);
            }
        }
        
        internal static string f5bb19d4_73b2_41a5_bb6e_1dce86937999 {
            get {
                return ResourceManager.GetString("f5bb19d4-73b2-41a5-bb6e-1dce86937999", resourceCulture);
            }
        }
        
        internal static string f5bb32fe_c83e_45ba_adc8_981a0f03e3d5 {
            get {
                return ResourceManager.GetString("f5bb32fe-c83e-45ba-adc8-981a0f03e3d5", resourceCulture);
            }
        }
        
        internal static string f5c1ae00_ab1b_4d3d_a1dc_988a1e6c736e {
            get {
                return ResourceManager.GetString("f5c1ae00-ab1b-4d3d-a1dc-988a1e6c736e", resourceCulture);
            }
        }
        
        internal static string f5c40c31_d7b2_4482_b639_773208cfcf07 {
            get {
                return ResourceManager.GetString("f5c40c31-d7b2-4482-b639-773208cfcf07", resourceCulture);
            }
        }
        
        internal static string f5c634f0_1d20_4517_86af_7fad4436d1dd {
            get {
                return ResourceManager.GetString("f5c634f0-1d20-4517-86af-7fad4436d1dd", resourceCulture);
            }
        }
        
        internal static string f5c7a8b4_5182_44b4_a270_50f96d876598 {
            get {
                return ResourceManager.GetString("f5c7a8b4-5182-44b4-a270-50f96d876598", resourceCulture);
            }
        }
        
        internal static string f5d56543_e9aa_4121_9109_c28bb0be0a1a {
            get {
                return ResourceManager.GetString("f5d56543-e9aa-4121-9109-c28bb0be0a1a", resourceCulture);
            }
        }
        
        internal static string f5d8344f_f63c_4223_b765_2d6a3b2fcbeb {
            get {
                return ResourceManager.GetString("f5d8344f-f63c-4223-b765-2d6a3b2fcbeb", resourceCulture);
            }
        }
        
        internal static string f5e05045_52d9_4c53_9e38_5df6bac4a5f2 {
            get {
                return ResourceManager.GetString("f5e05045-52d9-4c53-9e38-5df6bac4a5f2", resourceCulture);
            }
        }
        
        internal static string f5e2e1a9_25bd_42b2_bc1c_f88d38a5818d {
            get {
                return ResourceManager.GetString("f5e2e1a9-25bd-42b2-bc1c-f88d38a5818d", resourceCulture);
            }
        }
        
        internal static string f5e59561_327a_4b41_9f30_e56cb5eb05c4 {
            get {
                return ResourceManager.GetString("f5e59561-327a-4b41-9f30-e56cb5eb05c4", resourceCulture);
            }
        }
        
        internal static string f5e5f1cd_3365_4c5d_8364_5d876a2d6bb4 {
            get {
                return ResourceManager.GetString("f5e5f1cd-3365-4c5d-8364-5d876a2d6bb4", resourceCulture);
            }
        }
        
        internal static string f5e8db18_fc3e_4aa6_bcbf_4c82055d0c7f {
            get {
                return ResourceManager.GetString("f5e8db18-fc3e-4aa6-bcbf-4c82055d0c7f", resourceCulture);
            }
        }
        
        internal static string f5eb9443_eb9f_4955_af63_5d9c0485b819 {
            get {
                return ResourceManager.GetString("f5eb9443-eb9f-4955-af63-5d9c0485b819", resourceCulture);
            }
        }
        
        internal static string f5efb261_cc51_4a88_907c_232099f52084 {
            get {
                return ResourceManager.GetString("f5efb261-cc51-4a88-907c-232099f52084", resourceCulture);
            }
        }
        
        internal static string f6078552_2549_44f3_98e9_1c3323de62e9 {
            get {
                return ResourceManager.GetString("f6078552-2549-44f3-98e9-1c3323de62e9", resourceCulture);
            }
        }
        
        internal static string f613c0a3_3c71_4508_8c29_85cc239ba19f {
            get {
                return ResourceManager.GetString("f613c0a3-3c71-4508-8c29-85cc239ba19f", resourceCulture);
            }
        }
        
        internal static string f61c02bc_f069_4a2a_baaa_95c0d1206b3c {
            get {
                return ResourceManager.GetString("f61c02bc-f069-4a2a-baaa-95c0d1206b3c", resourceCulture);
            }
        }
        
        internal static string f61cdfca_3e81_4fec_aef5_81b74d9f0477 {
            get {
                return ResourceManager.GetString("f61cdfca-3e81-4fec-aef5-81b74d9f0477", resourceCulture);
            }
        }
        
        internal static string f620b9f7_e8a6_475d_959e_4f6617c01fea {
            get {
                return ResourceManager.GetString("f620b9f7-e8a6-475d-959e-4f6617c01fea", resourceCulture);
            }
        }
        
        internal static string f6242fcf_8536_4c4a_a45e_881c934ac08a {
            get {
                return ResourceManager.GetString("f6242fcf-8536-4c4a-a45e-881c934ac08a", resourceCulture);
            }
        }
        
        internal static string f626a64a_1074_4e4e_8178_b8b52d42fd83 {
            get {
                return ResourceManager.GetString("f626a64a-1074-4e4e-8178-b8b52d42fd83", resourceCulture);
            }
        }
        
        internal static string f626d8e5_8d3b_4fb0_a149_58999d191d8b {
            get {
                return ResourceManager.GetString("f626d8e5-8d3b-4fb0-a149-58999d191d8b", resourceCulture);
            }
        }
        
        internal static string f62d9b45_3470_42fe_8918_c2be5f4c3340 {
            get {
                return ResourceManager.GetString("f62d9b45-3470-42fe-8918-c2be5f4c3340", resourceCulture);
            }
        }
        
        internal static string f63247f9_c23b_467e_923b_6c54053459bb {
            get {
                return ResourceManager.GetString("f63247f9-c23b-467e-923b-6c54053459bb", resourceCulture);
            }
        }
        
        internal static string f63339c7_a39d_47d0_abd8_9f71fdd4bb16 {
            get {
                return ResourceManager.GetString("f63339c7-a39d-47d0-abd8-9f71fdd4bb16", resourceCulture);
            }
        }
        
        internal static string f645ca20_1476_4cc5_a67c_1332892faefd {
            get {
                return ResourceManager.GetString("f645ca20-1476-4cc5-a67c-1332892faefd", resourceCulture);
            }
        }
        
        internal static string f656e0ba_e974_4afa_afc2_b2c05e8c3c00 {
            get {
                return ResourceManager.GetString("f656e0ba-e974-4afa-afc2-b2c05e8c3c00", resourceCulture);
            }
        }
        
        internal static string f65a6db4_8f70_4ba4_95a8_1f70a3a254e5 {
            get {
                return ResourceManager.GetString("f65a6db4-8f70-4ba4-95a8-1f70a3a254e5", resourceCulture);
            }
        }
        
        internal static string f65bfbb2_d87a_4e27_aac1_a5f69954f611 {
            get {
                return ResourceManager.GetString("f65bfbb2-d87a-4e27-aac1-a5f69954f611", resourceCulture);
            }
        }
        
        internal static string f665d59a_c46e_4eb2_be7f_7758f79c2b93 {
            get {
                return ResourceManager.GetString("f665d59a-c46e-4eb2-be7f-7758f79c2b93", resourceCulture);
            }
        }
        
        internal static string f6740eb4_b37b_4a0e_adca_6f06ac733d95 {
            get {
                return ResourceManager.GetString("f6740eb4-b37b-4a0e-adca-6f06ac733d95", resourceCulture);
            }
        }
        
        internal static string f683388d_b25b_45ec_978f_ed15a79d6a7a {
            get {
                return ResourceManager.GetString("f683388d-b25b-45ec-978f-ed15a79d6a7a", resourceCulture);
            }
        }
        
        internal static string f685ef5a_47ec_4134_a7c2_d166110bd7ff {
            get {
                return ResourceManager.GetString("f685ef5a-47ec-4134-a7c2-d166110bd7ff", resourceCulture);
            }
        }
        
        internal static string f685fd13_ff37_48e2_b1f9_a437a848411c {
            get {
                return ResourceManager.GetString("f685fd13-ff37-48e2-b1f9-a437a848411c", resourceCulture);
            }
        }
        
        internal static string f689d52a_b6ab_4647_8076_dae96e834735 {
            get {
                return ResourceManager.GetString("f689d52a-b6ab-4647-8076-dae96e834735", resourceCulture);
            }
        }
        
        internal static string f68ab199_9d49_4072_8ded_86ba9ef192e5 {
            get {
                return ResourceManager.GetString("f68ab199-9d49-4072-8ded-86ba9ef192e5", resourceCulture);
            }
        }
        
        internal static string f68b3e0a_abbf_456d_9652_0cc1ea0ee1a2 {
            get {
                return ResourceManager.GetString("f68b3e0a-abbf-456d-9652-0cc1ea0ee1a2", resourceCulture);
            }
        }
        
        internal static string f690ec43_6aa8_44bd_a953_0c63a1dfb567 {
            get {
                return ResourceManager.GetString("f690ec43-6aa8-44bd-a953-0c63a1dfb567", resourceCulture);
            }
        }
        
        internal static string f698995a_c9ff_47ae_84d2_3a2b5991439f {
            get {
                return ResourceManager.GetString("f698995a-c9ff-47ae-84d2-3a2b5991439f", resourceCulture);
            }
        }
        
        internal static string f69a6d46_5336_46fe_985f_18a2ce950f6f {
            get {
                return ResourceManager.GetString("f69a6d46-5336-46fe-985f-18a2ce950f6f", resourceCulture);
            }
        }
        
        internal static string f69dfff3_ee38_438a_957a_6f1522a9929e {
            get {
                return ResourceManager.GetString("f69dfff3-ee38-438a-957a-6f1522a9929e", resourceCulture);
            }
        }
        
        internal static string f6a1c58b_1385_48c5_bc08_1dcc34e4cd11 {
            get {
                return ResourceManager.GetString("f6a1c58b-1385-48c5-bc08-1dcc34e4cd11", resourceCulture);
            }
        }
        
        internal static string f6a2eef5_8d05_4d2d_ad90_dcbe85aa59c5 {
            get {
                return ResourceManager.GetString("f6a2eef5-8d05-4d2d-ad90-dcbe85aa59c5", resourceCulture);
            }
        }
        
        internal static string f6a8bea2_4772_4bf0_b253_c523cab7bbd1 {
            get {
                return ResourceManager.GetString("f6a8bea2-4772-4bf0-b253-c523cab7bbd1", resourceCulture);
            }
        }
        
        internal static string f6b0c79a_bf3e_49f8_90fe_2c31dd878d81 {
            get {
                return ResourceManager.GetString("f6b0c79a-bf3e-49f8-90fe-2c31dd878d81", resourceCulture);
            }
        }
        
        internal static string f6bc8feb_b022_4a2c_b764_d746c1223617 {
            get {
                return ResourceManager.GetString("f6bc8feb-b022-4a2c-b764-d746c1223617", resourceCulture);
            }
        }
        
        internal static string f6c00362_e3db_4bba_9b22_4b377480fd2e {
            get {
                return ResourceManager.GetString("f6c00362-e3db-4bba-9b22-4b377480fd2e", resourceCulture);
            }
        }
        
        internal static string f6ccf7a7_6ce9_4ee6_9418_db69eb159f84 {
            get {
                return ResourceManager.GetString("f6ccf7a7-6ce9-4ee6-9418-db69eb159f84", resourceCulture);
            }
        }
        
        internal static string f6cd41d6_c325_43c3_a4fb_4130e3646de3 {
            get {
                return ResourceManager.GetString("f6cd41d6-c325-43c3-a4fb-4130e3646de3", resourceCulture);
            }
        }
    }
}
