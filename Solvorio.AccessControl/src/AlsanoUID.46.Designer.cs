namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string b35cbac5_4b39_41ea_8b79_ecd94a0282a4 {
            get {
                return ResourceManager.GetString("b35cbac5-4b39-41ea-8b79-ecd94a0282a4", resourceCulture);
            }
        }
        
        internal static string b36065d5_0bbf_4945_ad51_b8701c3d6f5d {
            get {
                return ResourceManager.GetString("b36065d5-0bbf-4945-ad51-b8701c3d6f5d", resourceCulture);
            }
        }
        
        internal static string b362e87d_dc20_4a1c_9d35_3f0d6dcba605 {
            get {
                return ResourceManager.GetString("b362e87d-dc20-4a1c-9d35-3f0d6dcba605", resourceCulture);
            }
        }
        
        internal static string b368967c_87ee_4d80_9d2f_f1257b454eb7 {
            get {
                return ResourceManager.GetString("b368967c-87ee-4d80-9d2f-f1257b454eb7", resourceCulture);
            }
        }
        
        internal static string b36b17be_6f0f_47a7_a720_0050d4c6c4d5 {
            get {
                return ResourceManager.GetString("b36b17be-6f0f-47a7-a720-0050d4c6c4d5", resourceCulture);
            }
        }
        
        internal static string b37cca7c_267a_4ec8_a592_eaf9cda72502 {
            get {
                return ResourceManager.GetString("b37cca7c-267a-4ec8-a592-eaf9cda72502", resourceCulture);
            }
        }
        
        internal static string b37d586a_9cc7_43ce_8913_0b147c9d439f {
            get {
                return ResourceManager.GetString("b37d586a-9cc7-43ce-8913-0b147c9d439f", resourceCulture);
            }
        }
        
        internal static string b3859afd_a475_4937_9931_fc8e5cf0d295 {
            get {
                return ResourceManager.GetString("b3859afd-a475-4937-9931-fc8e5cf0d295", resourceCulture);
            }
        }
        
        internal static string b38b7e50_d493_42b9_af42_157943965db5 {
            get {
                return ResourceManager.GetString("b38b7e50-d493-42b9-af42-157943965db5", resourceCulture);
            }
        }
        
        internal static string b3916aa2_f3ad_40b0_ae23_e2f7fb646870 {
            get {
                return ResourceManager.GetString("b3916aa2-f3ad-40b0-ae23-e2f7fb646870", resourceCulture);
            }
        }
        
        internal static string b3be9a50_f71e_4ef3_bb48_f5cfabf478af {
            get {
                return ResourceManager.GetString("b3be9a50-f71e-4ef3-bb48-f5cfabf478af", resourceCulture);
            }
        }
        
        internal static string b3ca1dd7_4aed_46f8_9a8a_aeb493e42d8a {
            get {
                return ResourceManager.GetString("b3ca1dd7-4aed-46f8-9a8a-aeb493e42d8a", resourceCulture);
            }
        }
        
        internal static string b3d55815_8ee2_4876_9b13_7e503df8f211 {
            get {
                return ResourceManager.GetString("b3d55815-8ee2-4876-9b13-7e503df8f211", resourceCulture);
            }
        }
        
        internal static string b3d607d0_5c8a_49dd_be55_0ac5820fc33f {
            get {
                return ResourceManager.GetString("b3d607d0-5c8a-49dd-be55-0ac5820fc33f", resourceCulture);
            }
        }
        
        internal static string b3d65446_70dc_4d96_9893_3e6eec45cbc3 {
            get {
                return ResourceManager.GetString("b3d65446-70dc-4d96-9893-3e6eec45cbc3", resourceCulture);
            }
        }
        
        internal static string b3dbc14a_ef2f_4f19_a94a_7a014e56542c {
            get {
                return ResourceManager.GetString("b3dbc14a-ef2f-4f19-a94a-7a014e56542c", resourceCulture);
            }
        }
        
        internal static string b3f32bb1_aa94_4370_bbb0_efbd0d592dba {
            get {
                return ResourceManager.GetString("b3f32bb1-aa94-4370-bbb0-efbd0d592dba", resourceCulture);
            }
        }
        
        internal static string b3f5f27e_8209_42a9_948e_83563efafbd5 {
            get {
                return ResourceManager.GetString("b3f5f27e-8209-42a9-948e-83563efafbd5", resourceCulture);
            }
        }
        
        internal static string b3f6e1de_9c7b_4c4d_9cbd_65d960a66470 {
            get {
                return ResourceManager.GetString("b3f6e1de-9c7b-4c4d-9cbd-65d960a66470", resourceCulture);
            }
        }
        
        internal static string b3fe783f_86a2_43a8_996d_f6825acefd5c {
            get {
                return ResourceManager.GetString("b3fe783f-86a2-43a8-996d-f6825acefd5c", resourceCulture);
            }
        }
        
        internal static string b40596f4_6025_4e8b_8f98_b16fbc6607bf {
            get {
                return ResourceManager.GetString("b40596f4-6025-4e8b-8f98-b16fbc6607bf", resourceCulture);
            }
        }
        
        internal static string b410636e_a378_41d9_a85c_a58d10809970 {
            get {
                return ResourceManager.GetString("b410636e-a378-41d9-a85c-a58d10809970", resourceCulture);
            }
        }
        
        internal static string b41271c7_e14f_4f2d_88c7_8e4a4930ae6c {
            get {
                return ResourceManager.GetString("b41271c7-e14f-4f2d-88c7-8e4a4930ae6c", resourceCulture);
            }
        }
        
        internal static string b4134c80_e28d_48c5_90a1_9063f71aeade {
            get {
                return ResourceManager.GetString("b4134c80-e28d-48c5-90a1-9063f71aeade", resourceCulture);
            }
        }
        
        internal static string b4155a31_5be9_49b2_842d_e93c5dfa975e {
            get {
                return ResourceManager.GetString("b4155a31-5be9-49b2-842d-e93c5dfa975e", resourceCulture);
            }
        }
        
        internal static string b41a7c36_a2ce_43ea_82aa_3674b03a05d5 {
            get {
                return ResourceManager.GetString("b41a7c36-a2ce-43ea-82aa-3674b03a05d5", resourceCulture);
            }
        }
        
        internal static string b41bf44b_3e6d_47ae_b9bf_226c6185fd10 {
            get {
                return ResourceManager.GetString("b41bf44b-3e6d-47ae-b9bf-226c6185fd10", resourceCulture);
            }
        }
        
        internal static string b422c071_87e0_4df6_80c6_a5b6ca9b1215 {
            get {
                return ResourceManager.GetString("b422c071-87e0-4df6-80c6-a5b6ca9b1215", resourceCulture);
            }
        }
        
        internal static string b4233bad_76cf_42ca_8b33_ff0e535fd820 {
            get {
                return ResourceManager.GetString("b4233bad-76cf-42ca-8b33-ff0e535fd820", resourceCulture);
            }
        }
        
        internal static string b425d7f7_2aed_442d_b3bc_f9d7f5f8c24b {
            get {
                return ResourceManager.GetString("b425d7f7-2aed-442d-b3bc-f9d7f5f8c24b", resourceCulture);
            }
        }
        
        internal static string b42ae70f_f6a6_467c_9494_308d2d8957bd {
            get {
                return ResourceManager.GetString("b42ae70f-f6a6-467c-9494-308d2d8957bd", resourceCulture);
            }
        }
        
        internal static string b439b9ad_d181_4bd4_af1f_b01234ec34d6 {
            get {
                return ResourceManager.GetString("b439b9ad-d181-4bd4-af1f-b01234ec34d6", resourceCulture);
            }
        }
        
        internal static string b442818b_8a55_4dca_b157_be1996322fe5 {
            get {
                return ResourceManager.GetString("b442818b-8a55-4dca-b157-be1996322fe5", resourceCulture);
            }
        }
        
        internal static string b44d2e4c_6754_48ad_92ce_ed2b8b742974 {
            get {
                return ResourceManager.GetString("b44d2e4c-6754-48ad-92ce-ed2b8b742974", resourceCulture);
            }
        }
        
        internal static string b450eb46_2158_4b80_bb5b_6b7daf62474b {
            get {
                return ResourceManager.GetString("b450eb46-2158-4b80-bb5b-6b7daf62474b", resourceCulture);
            }
        }
        
        internal static string b45236a3_77e0_4c97_ada9_67c36ecebcad {
            get {
                return ResourceManager.GetString("b45236a3-77e0-4c97-ada9-67c36ecebcad", resourceCulture);
            }
        }
        
        internal static string b455cb3f_f255_4866_93cd_05c88416dae8 {
            get {
                return ResourceManager.GetString("b455cb3f-f255-4866-93cd-05c88416dae8", resourceCulture);
            }
        }
        
        internal static string b45b64dd_2879_4b78_bd91_d8400ca1c490 {
            get {
                return ResourceManager.GetString("b45b64dd-2879-4b78-bd91-d8400ca1c490", resourceCulture);
            }
        }
        
        internal static string b45fbbe9_44ec_418d_92a7_5d29cc203555 {
            get {
                return ResourceManager.GetString("b45fbbe9-44ec-418d-92a7-5d29cc203555", resourceCulture);
            }
        }
        
        internal static string b473e279_c2cf_400a_bba1_592018941476 {
            get {
                return ResourceManager.GetString("b473e279-c2cf-400a-bba1-592018941476", resourceCulture);
            }
        }
        
        internal static string b47ed2a4_cdc4_4804_9fa5_02a6c37fbbf6 {
            get {
                return ResourceManager.GetString("b47ed2a4-cdc4-4804-9fa5-02a6c37fbbf6", resourceCulture);
            }
        }
        
        internal static string b4898754_4405_4353_8e63_af71a47b2699 {
            get {
                return ResourceManager.GetString("b4898754-4405-4353-8e63-af71a47b2699", resourceCulture);
            }
        }
        
        internal static string b49714e1_6c97_48e0_997a_ea1111dc0a91 {
            get {
                return ResourceManager.GetString("b49714e1-6c97-48e0-997a-ea1111dc0a91", resourceCulture);
            }
        }
        
        internal static string b49ab5cc_4c3a_44e5_bc2d_82dc5726c30f {
            get {
                return ResourceManager.GetString("b49ab5cc-4c3a-44e5-bc2d-82dc5726c30f", resourceCulture);
            }
        }
        
        internal static string b49e4c04_288f_4755_88c2_0089a59eac8e {
            get {
                return ResourceManager.GetString("b49e4c04-288f-4755-88c2-0089a59eac8e", resourceCulture);
            }
        }
        
        internal static string b4a3d88c_0556_4267_af22_cfeaf99d9314 {
            get {
                return ResourceManager.GetString("b4a3d88c-0556-4267-af22-cfeaf99d9314", resourceCulture);
            }
        }
        
        internal static string b4ace703_3ebd_463a_9532_7be3e0babba1 {
            get {
                return ResourceManager.GetString("b4ace703-3ebd-463a-9532-7be3e0babba1", resourceCulture);
            }
        }
        
        internal static string b4b4389d_2a83_4a68_aeff_acfa484dcd43 {
            get {
                return ResourceManager.GetString("b4b4389d-2a83-4a68-aeff-acfa484dcd43", resourceCulture);
            }
        }
        
        internal static string b4b644c3_d1cb_4a96_9e62_81121d95828f {
            get {
                return ResourceManager.GetString("b4b644c3-d1cb-4a96-9e62-81121d95828f", resourceCulture);
            }
        }
        
        internal static string b4b791fc_2b71_4b5e_9cdd_bc9ecb6eb2e4 {
            get {
                return ResourceManager.GetString("b4b791fc-2b71-4b5e-9cdd-bc9ecb6eb2e4", resourceCulture);
            }
        }
        
        internal static string b4bda316_8db2_468e_a224_7280ba7655cf {
            get {
                return ResourceManager.GetString("b4bda316-8db2-468e-a224-7280ba7655cf", resourceCulture);
            }
        }
        
        internal static string b4c44323_db0c_4bc8_81f2_2e2b420c6b3a {
            get {
                return ResourceManager.GetString("b4c44323-db0c-4bc8-81f2-2e2b420c6b3a", resourceCulture);
            }
        }
        
        internal static string b4d16b6a_2a8d_4733_8243_68892080af5a {
            get {
                return ResourceManager.GetString("b4d16b6a-2a8d-4733-8243-68892080af5a", resourceCulture);
            }
        }
        
        internal static string b4d25634_28ac_4fe3_8cb3_bce86c9917a4 {
            get {
                return ResourceManager.GetString("b4d25634-28ac-4fe3-8cb3-bce86c9917a4", resourceCulture);
            }
        }
        
        internal static string b4d431af_c7be_4cb0_83f5_edca39be71fc {
            get {
                return ResourceManager.GetString("b4d431af-c7be-4cb0-83f5-edca39be71fc", resourceCulture);
            }
        }
        
        internal static string b4d5b3a5_3079_4dc7_a855_f0f20418f4da {
            get {
                return ResourceManager.GetString("b4d5b3a5-3079-4dc7-a855-f0f20418f4da", resourceCulture);
            }
        }
        
        internal static string b4d8dd58_464c_429a_95d4_8f48149f31d2 {
            get {
                return ResourceManager.GetString("b4d8dd58-464c-429a-95d4-8f48149f31d2", resourceCulture);
            }
        }
        
        internal static string b4d8f11d_8041_4298_8646_d906b096f257 {
            get {
                return ResourceManager.GetString("b4d8f11d-8041-4298-8646-d906b096f257", resourceCulture);
            }
        }
        
        internal static string b4da64a0_bca6_453e_99ce_f2e7cdd1e741 {
            get {
                return ResourceManager.GetString("b4da64a0-bca6-453e-99ce-f2e7cdd1e741", resourceCulture);
            }
        }
        
        internal static string b4dba401_9a69_4fdf_bd0b_e1fa59dc2102 {
            get {
                return ResourceManager.GetString("b4dba401-9a69-4fdf-bd0b-e1fa59dc2102", resourceCulture);
            }
        }
        
        internal static string b4ddb023_085f_4bbc_82b4_27c3b6c3eb2d {
            get {
                return ResourceManager.GetString("b4ddb023-085f-4bbc-82b4-27c3b6c3eb2d", resourceCulture);
            }
        }
        
        internal static string b4eec8b0_db80_4234_86c8_050479f030d7 {
            get {
                return ResourceManager.GetString("b4eec8b0-db80-4234-86c8-050479f030d7", resourceCulture);
            }
        }
        
        internal static string b4ef2c4b_2b80_4adf_8f55_40d12450a480 {
            get {
                return ResourceManager.GetString("b4ef2c4b-2b80-4adf-8f55-40d12450a480", resourceCulture);
            }
        }
        
        internal static string b4f1b4a0_f070_488f_8e4d_befc79b03891 {
            get {
                return ResourceManager.GetString("b4f1b4a0-f070-488f-8e4d-befc79b03891", resourceCulture);
            }
        }
        
        internal static string b4fe8d92_f065_4c77_a0ea_e048990ed1af {
            get {
                return ResourceManager.GetString("b4fe8d92-f065-4c77-a0ea-e048990ed1af", resourceCulture);
            }
        }
        
        internal static string b502d14f_cd3f_480d_8180_e9cefa79f113 {
            get {
                return ResourceManager.GetString("b502d14f-cd3f-480d-8180-e9cefa79f113", resourceCulture);
            }
        }
        
        internal static string b5042586_b670_408e_adba_6250430b2dc9 {
            get {
                return ResourceManager.GetString("b5042586-b670-408e-adba-6250430b2dc9", resourceCulture);
            }
        }
        
        internal static string b5080783_88a5_4be3_99e1_00a0319e96c8 {
            get {
                return ResourceManager.GetString("b5080783-88a5-4be3-99e1-00a0319e96c8", resourceCulture);
            }
        }
        
        internal static string b527d115_99ab_46f3_a0ef_26a44bd16a05 {
            get {
                return ResourceManager.GetString("b527d115-99ab-46f3-a0ef-26a44bd16a05", resourceCulture);
            }
        }
        
        internal static string b52bbd7a_85da_4f26_a0f6_b03db98dedd0 {
            get {
                return ResourceManager.GetString("b52bbd7a-85da-4f26-a0f6-b03db98dedd0", resourceCulture);
            }
        }
        
        internal static string b52bdcb0_f1a5_4b69_bb5e_adbb88371267 {
            get {
                return ResourceManager.GetString("b52bdcb0-f1a5-4b69-bb5e-adbb88371267", resourceCulture);
            }
        }
        
        internal static string b52f45a2_b84e_4fe0_8128_02f7c03aea7f {
            get {
                return ResourceManager.GetString("b52f45a2-b84e-4fe0-8128-02f7c03aea7f", resourceCulture);
            }
        }
        
        internal static string b531b8a2_7a6e_4671_b16f_7aca8af6824e {
            get {
                return ResourceManager.GetString("b531b8a2-7a6e-4671-b16f-7aca8af6824e", resourceCulture);
            }
        }
        
        internal static string b53244d9_d163_4cc6_87ed_d38e4de871f2 {
            get {
                return ResourceManager.GetString("b53244d9-d163-4cc6-87ed-d38e4de871f2", resourceCulture);
            }
        }
        
        internal static string b5326353_a3df_4cfd_a798_08378c9c338e {
            get {
                return ResourceManager.GetString("b5326353-a3df-4cfd-a798-08378c9c338e", resourceCulture);
            }
        }
        
        internal static string b532af48_20d6_4d55_9738_38b74c98c54b {
            get {
                return ResourceManager.GetString("b532af48-20d6-4d55-9738-38b74c98c54b", resourceCulture);
            }
        }
        
        internal static string b5377faf_aa24_444b_9de0_548933dce7a4 {
            get {
                return ResourceManager.GetString("b5377faf-aa24-444b-9de0-548933dce7a4", resourceCulture);
            }
        }
        
        internal static string b537b1c1_84ed_441c_9d43_06457acf8087 {
            get {
                return ResourceManager.GetString("b537b1c1-84ed-441c-9d43-06457acf8087", resourceCulture);
            }
        }
        
        internal static string b53acdf6_9dc8_4003_b053_596f06ef2696 {
            get {
                return ResourceManager.GetString("b53acdf6-9dc8-4003-b053-596f06ef2696", resourceCulture);
            }
        }
        
        internal static string b53b01f0_36ed_4d03_a628_122914699a3c {
            get {
                return ResourceManager.GetString("b53b01f0-36ed-4d03-a628-122914699a3c", resourceCulture);
            }
        }
        
        internal static string b5444352_c955_423a_9d30_a1cef341225e {
            get {
                return ResourceManager.GetString("b5444352-c955-423a-9d30-a1cef341225e", resourceCulture);
            }
        }
        
        internal static string b54798e2_7009_4e14_9fd5_96bea31dcbc1 {
            get {
                return ResourceManager.GetString("b54798e2-7009-4e14-9fd5-96bea31dcbc1", resourceCulture);
            }
        }
        
        internal static string b54aa185_c124_47ba_a928_5144b606a4ee {
            get {
                return ResourceManager.GetString("b54aa185-c124-47ba-a928-5144b606a4ee", resourceCulture);
            }
        }
        
        internal static string b5551422_1394_4f0f_8748_d823c5e5fc80 {
            get {
                return ResourceManager.GetString("b5551422-1394-4f0f-8748-d823c5e5fc80", resourceCulture);
            }
        }
        
        internal static string b5577e4e_a45e_4bf4_8871_2893cdaa72c0 {
            get {
                return ResourceManager.GetString("b5577e4e-a45e-4bf4-8871-2893cdaa72c0", resourceCulture);
            }
        }
        
        internal static string b559bc20_dd81_48b9_a5c6_7b312cac8427 {
            get {
                return ResourceManager.GetString("b559bc20-dd81-48b9-a5c6-7b312cac8427", resourceCulture);
            }
        }
        
        internal static string b5608440_6103_4f88_8c48_ff5258db94ed {
            get {
                return ResourceManager.GetString("b5608440-6103-4f88-8c48-ff5258db94ed", resourceCulture);
            }
        }
        
        internal static string b561f39e_b20a_4b36_ba1c_ebf5fd40b892 {
            get {
                return ResourceManager.GetString("b561f39e-b20a-4b36-ba1c-ebf5fd40b892", resourceCulture);
            }
        }
        
        internal static string b56ca816_03ba_4d8e_b10d_0ccd80a3c2d6 {
            get {
                return ResourceManager.GetString("b56ca816-03ba-4d8e-b10d-0ccd80a3c2d6", resourceCulture);
            }
        }
        
        internal static string b56e94ba_829c_418d_93b8_1ae1035253f3 {
            get {
                return ResourceManager.GetString("b56e94ba-829c-418d-93b8-1ae1035253f3", resourceCulture);
            }
        }
        
        internal static string b57821ff_b213_471a_994f_d94c10bf5abc {
            get {
                return ResourceManager.GetString("b57821ff-b213-471a-994f-d94c10bf5abc", resourceCulture);
            }
        }
        
        internal static string b582eb84_047d_4c14_baf3_5a0fcac81c8f {
            get {
                return ResourceManager.GetString("b582eb84-047d-4c14-baf3-5a0fcac81c8f", resourceCulture);
            }
        }
        
        internal static string b58344d9_78f0_4a95_bc5c_75781202b2e2 {
            get {
                return ResourceManager.GetString("b58344d9-78f0-4a95-bc5c-75781202b2e2", resourceCulture);
            }
        }
        
        internal static string b589b740_2f11_4412_b1e7_d3534285b1fd {
            get {
                return ResourceManager.GetString("b589b740-2f11-4412-b1e7-d3534285b1fd", resourceCulture);
            }
        }
        
        internal static string b58d4453_8653_42c1_b7bb_bac7c1696c25 {
            get {
                return ResourceManager.GetString("b58d4453-8653-42c1-b7bb-bac7c1696c25", resourceCulture);
            }
        }
        
        internal static string b590c252_9243_4f6e_b275_ea98a645cb9f {
            get {
                return ResourceManager.GetString("b590c252-9243-4f6e-b275-ea98a645cb9f", resourceCulture);
            }
        }
        
        internal static string b59892d7_d749_4b5e_840b_0d354396bf4d {
            get {
                return ResourceManager.GetString("b59892d7-d749-4b5e-840b-0d354396bf4d", resourceCulture);
            }
        }
        
        internal static string b59c59a8_ce38_4a3f_9ad6_44814f04a793 {
            get {
                return ResourceManager.GetString("b59c59a8-ce38-4a3f-9ad6-44814f04a793", resourceCulture);
            }
        }
        
        internal static string b59d6f61_abbb_4239_af02_85e05e2f62ab {
            get {
                return ResourceManager.GetString("b59d6f61-abbb-4239-af02-85e05e2f62ab", resourceCulture);
            }
        }
        
        internal static string b5a103ad_ba46_4e3c_b1ba_0ab8f3f56027 {
            get {
                return ResourceManager.GetString("b5a103ad-ba46-4e3c-b1ba-0ab8f3f56027", resourceCulture);
            }
        }
        
        internal static string b5aa0c97_266e_4b6e_b5cc_aea2dfa766c3 {
            get {
                return ResourceManager.GetString("b5aa0c97-266e-4b6e-b5cc-aea2dfa766c3", resourceCulture);
            }
        }
        
        internal static string b5aae790_224a_48bd_a822_18896d479ee3 {
            get {
                return ResourceManager.GetString("b5aae790-224a-48bd-a822-18896d479ee3", resourceCulture);
            }
        }
        
        internal static string b5b2090a_ac7b_4aa9_abb6_08f36562d706 {
            get {
                return ResourceManager.GetString("b5b2090a-ac7b-4aa9-abb6-08f36562d706", resourceCulture);
            }
        }
        
        internal static string b5b4cb82_385f_4141_a036_dbb3b50c4629 {
            get {
                return ResourceManager.GetString("b5b4cb82-385f-4141-a036-dbb3b50c4629", resourceCulture);
            }
        }
        
        internal static string b5b5b957_233b_4940_98e8_90e40c7977e0 {
            get {
                return ResourceManager.GetString("b5b5b957-233b-4940-98e8-90e40c7977e0", resourceCulture);
            }
        }
        
        internal static string b5bc53c7_25b4_4eda_8115_372591a46583 {
            get {
                return ResourceManager.GetString("b5bc53c7-25b4-4eda-8115-372591a46583", resourceCulture);
            }
        }
        
        internal static string b5bc5d9c_f37a_4dec_afa8_f13c9e7769a8 {
            get {
                return ResourceManager.GetString("b5bc5d9c-f37a-4dec-afa8-f13c9e7769a8", resourceCulture);
            }
        }
        
        internal static string b5c2e303_4948_4e36_9860_3dad24bd0acc {
            get {
                return ResourceManager.GetString("b5c2e303-4948-4e36-9860-3dad24bd0acc", resourceCulture);
            }
        }
        
        internal static string b5c4f17b_f7b8_4590_8e94_815726e84fbd {
            get {
                return ResourceManager.GetString("b5c4f17b-f7b8-4590-8e94-815726e84fbd", resourceCulture);
            }
        }
        
        internal static string b5c615a8_bffb_471d_a3b0_364703d0bbce {
            get {
                return ResourceManager.GetString("b5c615a8-bffb-471d-a3b0-364703d0bbce", resourceCulture);
            }
        }
        
        internal static string b5cbfa78_ee3c_4201_857e_52d8dbbe2f6d {
            get {
                return ResourceManager.GetString("b5cbfa78-ee3c-4201-857e-52d8dbbe2f6d", resourceCulture);
            }
        }
        
        internal static string b5cfc3db_5b32_4f28_be2f_bd19a5193a74 {
            get {
                return ResourceManager.GetString("b5cfc3db-5b32-4f28-be2f-bd19a5193a74", resourceCulture);
            }
        }
        
        internal static string b5e15a5c_ee01_4e99_a781_f9235d143ffd {
            get {
                return ResourceManager.GetString("b5e15a5c-ee01-4e99-a781-f9235d143ffd", resourceCulture);
            }
        }
        
        internal static string b5e69c6b_bdb3_4fec_9cf3_4211ecc88edc {
            get {
                return ResourceManager.GetString("b5e69c6b-bdb3-4fec-9cf3-4211ecc88edc", resourceCulture);
            }
        }
        
        internal static string b5e96e59_c43f_471e_ad55_18c0670c4420 {
            get {
                return ResourceManager.GetString("b5e96e59-c43f-471e-ad55-18c0670c4420", resourceCulture);
            }
        }
        
        internal static string b5e9a20a_c74f_47b8_bd72_4da1b2f05cb0 {
            get {
                return ResourceManager.GetString("b5e9a20a-c74f-47b8-bd72-4da1b2f05cb0", resourceCulture);
            }
        }
        
        internal static string b5eec116_4962_4e45_a0a4_96a6bd67a3a8 {
            get {
                return ResourceManager.GetString("b5eec116-4962-4e45-a0a4-96a6bd67a3a8", resourceCulture);
            }
        }
        
        internal static string b5feb78a_21e0_48a8_9522_fbba0cf539bd {
            get {
                return ResourceManager.GetString("b5feb78a-21e0-48a8-9522-fbba0cf539bd", resourceCulture);
            }
        }
        
        internal static string b600b316_4675_4713_bc53_e51423ffd053 {
            get {
                return ResourceManager.GetString("b600b316-4675-4713-bc53-e51423ffd053", resourceCulture);
            }
        }
        
        internal static string b6011239_f063_4c04_b31b_f10862cebd8b {
            get {
                return ResourceManager.GetString("b6011239-f063-4c04-b31b-f10862cebd8b", resourceCulture);
            }
        }
        
        internal static string b61a1a09_bd33_406a_86bf_002d2db3c308 {
            get {
                return ResourceManager.GetString("b61a1a09-bd33-406a-86bf-002d2db3c308", resourceCulture);
            }
        }
        
        internal static string b61ae56b_8001_4af7_9f1b_a6b92a20afec {
            get {
                return ResourceManager.GetString("b61ae56b-8001-4af7-9f1b-a6b92a20afec", resourceCulture);
            }
        }
        
        internal static string b61e1f90_d281_460f_82fe_5ac4051b366e {
            get {
                return ResourceManager.GetString("b61e1f90-d281-460f-82fe-5ac4051b366e", resourceCulture);
            }
        }
        
        internal static string b621a086_2a19_44c5_87ab_16bfe28ed315 {
            get {
                return ResourceManager.GetString("b621a086-2a19-44c5-87ab-16bfe28ed315", resourceCulture);
            }
        }
        
        internal static string b624868f_e67c_413c_84f3_5b8ce34bc127 {
            get {
                return ResourceManager.GetString("b624868f-e67c-413c-84f3-5b8ce34bc127", resourceCulture);
            }
        }
        
        internal static string b624c616_2395_40ba_b311_5b144bf8d91b {
            get {
                return ResourceManager.GetString("b624c616-2395-40ba-b311-5b144bf8d91b", resourceCulture);
            }
        }
        
        internal static string b628b523_d83d_4e84_9a5b_529044819654 {
            get {
                return ResourceManager.GetString("b628b523-d83d-4e84-9a5b-529044819654", resourceCulture);
            }
        }
        
        internal static string b62b69f0_658b_4e23_b054_feae34e203ad {
            get {
                return ResourceManager.GetString("b62b69f0-658b-4e23-b054-feae34e203ad", resourceCulture);
            }
        }
        
        internal static string b62e6b4e_9e1a_499e_9df8_0a9aa6ca84d2 {
            get {
                return ResourceManager.GetString("b62e6b4e-9e1a-499e-9df8-0a9aa6ca84d2", resourceCulture);
            }
        }
        
        internal static string b633942f_f31a_43dc_bdac_6118af667549 {
            get {
                return ResourceManager.GetString("b633942f-f31a-43dc-bdac-6118af667549", resourceCulture);
            }
        }
        
        internal static string b63abf65_2aa2_4c4c_8534_65036a96f1a6 {
            get {
                return ResourceManager.GetString("b63abf65-2aa2-4c4c-8534-65036a96f1a6", resourceCulture);
            }
        }
        
        internal static string b63ddde0_dec9_4987_a2a0_db4d699cee79 {
            get {
                return ResourceManager.GetString("b63ddde0-dec9-4987-a2a0-db4d699cee79", resourceCulture);
            }
        }
        
        internal static string b6415af6_9f28_472b_8a42_be7393dbe1cf {
            get {
                return ResourceManager.GetString("b6415af6-9f28-472b-8a42-be7393dbe1cf", resourceCulture);
            }
        }
        
        internal static string b643ee4c_33eb_4bc6_9d83_f25fd7fb9316 {
            get {
                return ResourceManager.GetString("b643ee4c-33eb-4bc6-9d83-f25fd7fb9316", resourceCulture);
            }
        }
        
        internal static string b656d04a_9e6c_402d_b3b0_c2ba1c2fbc58 {
            get {
                return ResourceManager.GetString("b656d04a-9e6c-402d-b3b0-c2ba1c2fbc58", resourceCulture);
            }
        }
        
        internal static string b65802f1_61f7_4d62_b010_67e7659bbf16 {
            get {
                return ResourceManager.GetString("b65802f1-61f7-4d62-b010-67e7659bbf16", resourceCulture);
            }
        }
        
        internal static string b66ab4b4_d944_4118_a7b2_96421e33a51b {
            get {
                return ResourceManager.GetString("b66ab4b4-d944-4118-a7b2-96421e33a51b", resourceCulture);
            }
        }
        
        internal static string b6829205_0e91_491e_bcde_53b928f6e591 {
            get {
                return ResourceManager.GetString("b6829205-0e91-491e-bcde-53b928f6e591", resourceCulture);
            }
        }
        
        internal static string b6a00524_5645_46c5_aae0_0e95381634df {
            get {
                return ResourceManager.GetString("b6a00524-5645-46c5-aae0-0e95381634df", resourceCulture);
            }
        }
        
        internal static string b6a25c27_a9ab_46af_8b00_68b4e47af08b {
            get {
                return ResourceManager.GetString("b6a25c27-a9ab-46af-8b00-68b4e47af08b", resourceCulture);
            }
        }
        
        internal static string b6a7af1c_51f6_4387_8d6f_d5ae226579a2 {
            get {
                return ResourceManager.GetString("b6a7af1c-51f6-4387-8d6f-d5ae226579a2", resourceCulture);
            }
        }
        
        internal static string b6a89c4b_df2b_4c5a_9dc5_49eed7caabc2 {
            get {
                return ResourceManager.GetString("b6a89c4b-df2b-4c5a-9dc5-49eed7caabc2", resourceCulture);
            }
        }
    }
}
