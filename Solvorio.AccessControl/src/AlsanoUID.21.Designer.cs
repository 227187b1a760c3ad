namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        internal static string _55553a3d_a967_433c_93b5_8a06dfa9eee8 {
            get {
                return ResourceManager.GetString("55553a3d-a967-433c-93b5-8a06dfa9eee8", resourceCulture);
            }
        }
        
        internal static string _555b14ca_36c9_4c22_96c1_1998b0866362 {
            get {
                return ResourceManager.GetString("555b14ca-36c9-4c22-96c1-1998b0866362", resourceCulture);
            }
        }
        
        internal static string _556e8777_bda4_4908_b72e_545a92ab38fc {
            get {
                return ResourceManager.GetString("556e8777-bda4-4908-b72e-545a92ab38fc", resourceCulture);
            }
        }
        
        internal static string _556f9c98_c64e_49ad_8a72_17c1188d553d {
            get {
                return ResourceManager.GetString("556f9c98-c64e-49ad-8a72-17c1188d553d", resourceCulture);
            }
        }
        
        internal static string _55755d09_2a47_4fde_a673_61f7090376f1 {
            get {
                return ResourceManager.GetString("55755d09-2a47-4fde-a673-61f7090376f1", resourceCulture);
            }
        }
        
        internal static string _55757821_da93_4f35_b29c_28a4a5cc9c28 {
            get {
                return ResourceManager.GetString("55757821-da93-4f35-b29c-28a4a5cc9c28", resourceCulture);
            }
        }
        
        internal static string _557a406c_d6d3_40bf_bb1c_546957b93df5 {
            get {
                return ResourceManager.GetString("557a406c-d6d3-40bf-bb1c-546957b93df5", resourceCulture);
            }
        }
        
        internal static string _557af748_2a5f_4006_b359_4734e36e51d1 {
            get {
                return ResourceManager.GetString("557af748-2a5f-4006-b359-4734e36e51d1", resourceCulture);
            }
        }
        
        internal static string _558091e3_2571_44d4_836c_59d75a7bfca1 {
            get {
                return ResourceManager.GetString("558091e3-2571-44d4-836c-59d75a7bfca1", resourceCulture);
            }
        }
        
        internal static string _5583f1e6_ef06_4bd3_8ddb_34b7f4b484c2 {
            get {
                return ResourceManager.GetString("5583f1e6-ef06-4bd3-8ddb-34b7f4b484c2", resourceCulture);
            }
        }
        
        internal static string _558426d8_d916_4721_b1e0_856f8fde1300 {
            get {
                return ResourceManager.GetString("558426d8-d916-4721-b1e0-856f8fde1300", resourceCulture);
            }
        }
        
        internal static string _5584ed7b_73bd_48c2_b9be_37c567b430af {
            get {
                return ResourceManager.GetString("5584ed7b-73bd-48c2-b9be-37c567b430af", resourceCulture);
            }
        }
        
        internal static string _558520ed_688f_49d3_bfa7_5cb813dfb709 {
            get {
                return ResourceManager.GetString("558520ed-688f-49d3-bfa7-5cb813dfb709", resourceCulture);
            }
        }
        
        internal static string _55879b60_674e_4189_82a8_ed08b209337a {
            get {
                return ResourceManager.GetString("55879b60-674e-4189-82a8-ed08b209337a", resourceCulture);
            }
        }
        
        internal static string _558b5344_8e39_42d5_bd7c_e9d9f66a0e42 {
            get {
                return ResourceManager.GetString("558b5344-8e39-42d5-bd7c-e9d9f66a0e42", resourceCulture);
            }
        }
        
        internal static string _558e0a2c_931d_4479_9a51_b2bbd3ce2f82 {
            get {
                return ResourceManager.GetString("558e0a2c-931d-4479-9a51-b2bbd3ce2f82", resourceCulture);
            }
        }
        
        internal static string _559d1760_cdf9_472a_8916_f3d464c783a7 {
            get {
                return ResourceManager.GetString("559d1760-cdf9-472a-8916-f3d464c783a7", resourceCulture);
            }
        }
        
        internal static string _55a69d9e_4722_4819_a6f5_ec5f32cc8573 {
            get {
                return ResourceManager.GetString("55a69d9e-4722-4819-a6f5-ec5f32cc8573", resourceCulture);
            }
        }
        
        internal static string _55ac389e_88c0_4847_a11c_44c686c855f4 {
            get {
                return ResourceManager.GetString("55ac389e-88c0-4847-a11c-44c686c855f4", resourceCulture);
            }
        }
        
        internal static string _55aef3b2_9031_4afb_b672_9dbf096b15a1 {
            get {
                return ResourceManager.GetString("55aef3b2-9031-4afb-b672-9dbf096b15a1", resourceCulture);
            }
        }
        
        internal static string _55b4831b_ac7c_48e8_bdd0_5561126f603c {
            get {
                return ResourceManager.GetString("55b4831b-ac7c-48e8-bdd0-5561126f603c", resourceCulture);
            }
        }
        
        internal static string _55bf23ba_6e33_4791_aca7_56ca9706931f {
            get {
                return ResourceManager.GetString("55bf23ba-6e33-4791-aca7-56ca9706931f", resourceCulture);
            }
        }
        
        internal static string _55c1fe88_430c_4395_b061_c83d17d684a9 {
            get {
                return ResourceManager.GetString("55c1fe88-430c-4395-b061-c83d17d684a9", resourceCulture);
            }
        }
        
        internal static string _55c205f7_6e3a_436f_8193_0ae3160c5ce3 {
            get {
                return ResourceManager.GetString("55c205f7-6e3a-436f-8193-0ae3160c5ce3", resourceCulture);
            }
        }
        
        internal static string _55c749c4_a5db_4e75_b80c_b6ebd118379a {
            get {
                return ResourceManager.GetString("55c749c4-a5db-4e75-b80c-b6ebd118379a", resourceCulture);
            }
        }
        
        internal static string _55c7c288_5a1d_45f9_958d_b8338c7df8b9 {
            get {
                return ResourceManager.GetString("55c7c288-5a1d-45f9-958d-b8338c7df8b9", resourceCulture);
            }
        }
        
        internal static string _55c87d9c_e65b_4590_ac32_9a9249520bd7 {
            get {
                return ResourceManager.GetString("55c87d9c-e65b-4590-ac32-9a9249520bd7", resourceCulture);
            }
        }
        
        internal static string _55d6a864_60c0_4268_ae2f_78873825d631 {
            get {
                return ResourceManager.GetString("55d6a864-60c0-4268-ae2f-78873825d631", resourceCulture);
            }
        }
        
        internal static string _55e9b5b8_d675_4de2_a095_a9112306220f {
            get {
                return ResourceManager.GetString("55e9b5b8-d675-4de2-a095-a9112306220f", resourceCulture);
            }
        }
        
        internal static string _55f4f2eb_3ce4_4c21_8c83_b9c512132b6a {
            get {
                return ResourceManager.GetString("55f4f2eb-3ce4-4c21-8c83-b9c512132b6a", resourceCulture);
            }
        }
        
        internal static string _55f910f1_0ff0_4164_95e9_8aa451091453 {
            get {
                return ResourceManager.GetString("55f910f1-0ff0-4164-95e9-8aa451091453", resourceCulture);
            }
        }
        
        internal static string _5601dba0_6852_40cd_a171_14c46bec7826 {
            get {
                return ResourceManager.GetString("5601dba0-6852-40cd-a171-14c46bec7826", resourceCulture);
            }
        }
        
        internal static string _560ae522_156c_4c89_8b67_6c5e52c27b96 {
            get {
                return ResourceManager.GetString("560ae522-156c-4c89-8b67-6c5e52c27b96", resourceCulture);
            }
        }
        
        internal static string _561b3a72_7886_44f2_9a4d_bc8b3f2a8228 {
            get {
                return ResourceManager.GetString("561b3a72-7886-44f2-9a4d-bc8b3f2a8228", resourceCulture);
            }
        }
        
        internal static string _561c5c68_8b99_437e_bf26_7f851c51db34 {
            get {
                return ResourceManager.GetString("561c5c68-8b99-437e-bf26-7f851c51db34", resourceCulture);
            }
        }
        
        internal static string _562c970f_5c89_4b78_8dfc_73c59beed4e0 {
            get {
                return ResourceManager.GetString("562c970f-5c89-4b78-8dfc-73c59beed4e0", resourceCulture);
            }
        }
        
        internal static string _562c9b4b_7dca_4748_8687_900000def557 {
            get {
                return ResourceManager.GetString("562c9b4b-7dca-4748-8687-900000def557", resourceCulture);
            }
        }
        
        internal static string _56302aa5_79cf_4556_b04f_fe255b4699bf {
            get {
                return ResourceManager.GetString("56302aa5-79cf-4556-b04f-fe255b4699bf", resourceCulture);
            }
        }
        
        internal static string _5634de5c_4043_44b6_bc6f_ffc074e6fe23 {
            get {
                return ResourceManager.GetString("5634de5c-4043-44b6-bc6f-ffc074e6fe23", resourceCulture);
            }
        }
        
        internal static string _5635bd67_333d_4e27_8383_0aebe8c5f45d {
            get {
                return ResourceManager.GetString("5635bd67-333d-4e27-8383-0aebe8c5f45d", resourceCulture);
            }
        }
        
        internal static string _5637b4ed_900d_471c_a669_e1c7d318dc81 {
            get {
                return ResourceManager.GetString("5637b4ed-900d-471c-a669-e1c7d318dc81", resourceCulture);
            }
        }
        
        internal static string _563eb347_1937_41b4_8680_a4c964ea5952 {
            get {
                return ResourceManager.GetString("563eb347-1937-41b4-8680-a4c964ea5952", resourceCulture);
            }
        }
        
        internal static string _5642dfd0_c30b_4cd6_be6f_b0104aa283fb {
            get {
                return ResourceManager.GetString("5642dfd0-c30b-4cd6-be6f-b0104aa283fb", resourceCulture);
            }
        }
        
        internal static string _56436b13_e357_4daa_bedf_a673df63be67 {
            get {
                return ResourceManager.GetString("56436b13-e357-4daa-bedf-a673df63be67", resourceCulture);
            }
        }
        
        internal static string _56461bae_17b9_452e_b019_b45ac8854a6a {
            get {
                return ResourceManager.GetString("56461bae-17b9-452e-b019-b45ac8854a6a", resourceCulture);
            }
        }
        
        internal static string _56586209_00d9_48b9_a02a_5f53f90a5fa2 {
            get {
                return ResourceManager.GetString("56586209-00d9-48b9-a02a-5f53f90a5fa2", resourceCulture);
            }
        }
        
        internal static string _5663aa4f_6a21_453b_b33a_407872383801 {
            get {
                return ResourceManager.GetString("5663aa4f-6a21-453b-b33a-407872383801", resourceCulture);
            }
        }
        
        internal static string _56691584_e737_44da_9c6b_849a29b63d26 {
            get {
                return ResourceManager.GetString("56691584-e737-44da-9c6b-849a29b63d26", resourceCulture);
            }
        }
        
        internal static string _566cab83_a8e7_4f80_b5f5_57e53344eab2 {
            get {
                return ResourceManager.GetString("566cab83-a8e7-4f80-b5f5-57e53344eab2", resourceCulture);
            }
        }
        
        internal static string _566d4658_a4fb_4600_bb8f_06aece727a7a {
            get {
                return ResourceManager.GetString("566d4658-a4fb-4600-bb8f-06aece727a7a", resourceCulture);
            }
        }
        
        internal static string _566f06da_01b9_48e7_b922_25d779b5f181 {
            get {
                return ResourceManager.GetString("566f06da-01b9-48e7-b922-25d779b5f181", resourceCulture);
            }
        }
        
        internal static string _56711149_345b_4590_af7d_ed882e986063 {
            get {
                return ResourceManager.GetString("56711149-345b-4590-af7d-ed882e986063", resourceCulture);
            }
        }
        
        internal static string _567bbbf6_f84c_48d5_96f0_07f3598fa8f8 {
            get {
                return ResourceManager.GetString("567bbbf6-f84c-48d5-96f0-07f3598fa8f8", resourceCulture);
            }
        }
        
        internal static string _5682eb6e_9ace_461d_b77e_ed50959c1265 {
            get {
                return ResourceManager.GetString("5682eb6e-9ace-461d-b77e-ed50959c1265", resourceCulture);
            }
        }
        
        internal static string _5684b811_fed1_4c4f_b6e6_9ac489621c5d {
            get {
                return ResourceManager.GetString("5684b811-fed1-4c4f-b6e6-9ac489621c5d", resourceCulture);
            }
        }
        
        internal static string _568e07f0_5268_4abe_910d_2aba39c404c9 {
            get {
                return ResourceManager.GetString("568e07f0-5268-4abe-910d-2aba39c404c9", resourceCulture);
            }
        }
        
        internal static string _569015d5_2099_4ee8_aa3f_6b7a29b2277f {
            get {
                return ResourceManager.GetString("569015d5-2099-4ee8-aa3f-6b7a29b2277f", resourceCulture);
            }
        }
        
        internal static string _56961f8a_ba83_4b14_ba20_c1dd6151f572 {
            get {
                return ResourceManager.GetString("56961f8a-ba83-4b14-ba20-c1dd6151f572", resourceCulture);
            }
        }
        
        internal static string _56a61782_edce_487f_8179_a7cafb425665 {
            get {
                return ResourceManager.GetString("56a61782-edce-487f-8179-a7cafb425665", resourceCulture);
            }
        }
        
        internal static string _56a71d27_8c9d_47dc_8b1d_fe229df76b21 {
            get {
                return ResourceManager.GetString("56a71d27-8c9d-47dc-8b1d-fe229df76b21", resourceCulture);
            }
        }
        
        internal static string _56ae1aef_26b5_45d8_96f1_8a5ac60d55a1 {
            get {
                return ResourceManager.GetString("56ae1aef-26b5-45d8-96f1-8a5ac60d55a1", resourceCulture);
            }
        }
        
        internal static string _56b0430b_57ae_43da_8d07_b863d905d5bd {
            get {
                return ResourceManager.GetString("56b0430b-57ae-43da-8d07-b863d905d5bd", resourceCulture);
            }
        }
        
        internal static string _56b05cab_04dd_42e7_b8e1_0dedcd5550b7 {
            get {
                return ResourceManager.GetString("56b05cab-04dd-42e7-b8e1-0dedcd5550b7", resourceCulture);
            }
        }
        
        internal static string _56b06b46_fa3f_46c1_94c8_176adb398238 {
            get {
                return ResourceManager.GetString("56b06b46-fa3f-46c1-94c8-176adb398238", resourceCulture);
            }
        }
        
        internal static string _56b22999_8e33_44f7_aff3_779bac3572f2 {
            get {
                return ResourceManager.GetString("56b22999-8e33-44f7-aff3-779bac3572f2", resourceCulture);
            }
        }
        
        internal static string _56b5d02f_6538_4b4a_9d0b_7abfabada32d {
            get {
                return ResourceManager.GetString("56b5d02f-6538-4b4a-9d0b-7abfabada32d", resourceCulture);
            }
        }
        
        internal static string _56b8236b_045b_481e_bf32_9ef3af095996 {
            get {
                return ResourceManager.GetString("56b8236b-045b-481e-bf32-9ef3af095996", resourceCulture);
            }
        }
        
        internal static string _56bbafd7_e69d_436e_a25a_4801a68b3027 {
            get {
                return ResourceManager.GetString("56bbafd7-e69d-436e-a25a-4801a68b3027", resourceCulture);
            }
        }
        
        internal static string _56bd4d8b_24bf_45af_b2d5_a02c1922ba04 {
            get {
                return ResourceManager.GetString("56bd4d8b-24bf-45af-b2d5-a02c1922ba04", resourceCulture);
            }
        }
        
        internal static string _56c6c719_2b98_4244_ad7d_04aefcea93d8 {
            get {
                return ResourceManager.GetString("56c6c719-2b98-4244-ad7d-04aefcea93d8", resourceCulture);
            }
        }
        
        internal static string _56e4904d_3b88_4c68_b7cf_bd3b65a2488d {
            get {
                return ResourceManager.GetString("56e4904d-3b88-4c68-b7cf-bd3b65a2488d", resourceCulture);
            }
        }
        
        internal static string _56e587f6_bfe6_4014_b382_4381070cc0f3 {
            get {
                return ResourceManager.GetString("56e587f6-bfe6-4014-b382-4381070cc0f3", resourceCulture);
            }
        }
        
        internal static string _56e652f7_a968_4d6a_82ea_02d53e7be380 {
            get {
                return ResourceManager.GetString("56e652f7-a968-4d6a-82ea-02d53e7be380", resourceCulture);
            }
        }
        
        internal static string _56e9bedf_c965_4b2c_8260_d332c0a9a544 {
            get {
                return ResourceManager.GetString("56e9bedf-c965-4b2c-8260-d332c0a9a544", resourceCulture);
            }
        }
        
        internal static string _56eacca4_eee6_47d3_8b0a_9bb0ea0b579d {
            get {
                return ResourceManager.GetString("56eacca4-eee6-47d3-8b0a-9bb0ea0b579d", resourceCulture);
            }
        }
        
        internal static string _56f48335_5308_4d22_add1_e90a4bc28cdc {
            get {
                return ResourceManager.GetString("56f48335-5308-4d22-add1-e90a4bc28cdc", resourceCulture);
            }
        }
        
        internal static string _56ff4ad0_6e13_433e_b7bb_b78595d8aa23 {
            get {
                return ResourceManager.GetString("56ff4ad0-6e13-433e-b7bb-b78595d8aa23", resourceCulture);
            }
        }
        
        internal static string _5701ce6f_81e3_4469_8c04_f17f2f3de62b {
            get {
                return ResourceManager.GetString("5701ce6f-81e3-4469-8c04-f17f2f3de62b", resourceCulture);
            }
        }
        
        internal static string _5701e456_403a_4903_bab2_313ce5a3b6b6 {
            get {
                return ResourceManager.GetString("5701e456-403a-4903-bab2-313ce5a3b6b6", resourceCulture);
            }
        }
        
        internal static string _57108259_78b3_422c_a6e6_1ec66107350b {
            get {
                return ResourceManager.GetString("57108259-78b3-422c-a6e6-1ec66107350b", resourceCulture);
            }
        }
        
        internal static string _571810f7_c289_4a1a_b7a8_3500a4342835 {
            get {
                return ResourceManager.GetString("571810f7-c289-4a1a-b7a8-3500a4342835", resourceCulture);
            }
        }
        
        internal static string _57227de7_1f87_4a0f_aaf7_51a650f2cf0a {
            get {
                return ResourceManager.GetString("57227de7-1f87-4a0f-aaf7-51a650f2cf0a", resourceCulture);
            }
        }
        
        internal static string _5735b83e_581f_4985_bf8c_84dda434a9cd {
            get {
                return ResourceManager.GetString("5735b83e-581f-4985-bf8c-84dda434a9cd", resourceCulture);
            }
        }
        
        internal static string _57398ef0_741b_4bf0_87eb_bcc83454f90d {
            get {
                return ResourceManager.GetString("57398ef0-741b-4bf0-87eb-bcc83454f90d", resourceCulture);
            }
        }
        
        internal static string _57437747_f991_4a22_807e_7cd1d2e84a3d {
            get {
                return ResourceManager.GetString("57437747-f991-4a22-807e-7cd1d2e84a3d", resourceCulture);
            }
        }
        
        internal static string _5744c6e0_637d_4224_8b9c_2796f7549f9e {
            get {
                return ResourceManager.GetString("5744c6e0-637d-4224-8b9c-2796f7549f9e", resourceCulture);
            }
        }
        
        internal static string _574883eb_5e17_491d_9d51_bcf9135c7127 {
            get {
                return ResourceManager.GetString("574883eb-5e17-491d-9d51-bcf9135c7127", resourceCulture);
            }
        }
        
        internal static string _574cb937_758e_41ef_9088_980bfe535348 {
            get {
                return ResourceManager.GetString("574cb937-758e-41ef-9088-980bfe535348", resourceCulture);
            }
        }
        
        internal static string _574cfcfa_fcb3_40d3_b81b_bc56e3466edb {
            get {
                return ResourceManager.GetString("574cfcfa-fcb3-40d3-b81b-bc56e3466edb", resourceCulture);
            }
        }
        
        internal static string _575184e0_e562_4337_919c_c1956bd13881 {
            get {
                return ResourceManager.GetString("575184e0-e562-4337-919c-c1956bd13881", resourceCulture);
            }
        }
        
        internal static string _57541f8c_d255_4985_8575_a4dd7cf83c13 {
            get {
                return ResourceManager.GetString("57541f8c-d255-4985-8575-a4dd7cf83c13", resourceCulture);
            }
        }
        
        internal static string _575ca783_11be_4c67_a4a0_bebca08c88f6 {
            get {
                return ResourceManager.GetString("575ca783-11be-4c67-a4a0-bebca08c88f6", resourceCulture);
            }
        }
        
        internal static string _575ea8f7_9449_4f6b_b8ef_c8904940a8d8 {
            get {
                return ResourceManager.GetString("575ea8f7-9449-4f6b-b8ef-c8904940a8d8", resourceCulture);
            }
        }
        
        internal static string _57687be7_bec7_4452_bcfb_c01068589f81 {
            get {
                return ResourceManager.GetString("57687be7-bec7-4452-bcfb-c01068589f81", resourceCulture);
            }
        }
        
        internal static string _5769d5b1_b4ce_4eae_ae1b_d993438299b5 {
            get {
                return ResourceManager.GetString("5769d5b1-b4ce-4eae-ae1b-d993438299b5", resourceCulture);
            }
        }
        
        internal static string _576a48bf_6cf5_4c76_a40f_e1c18873bc4e {
            get {
                return ResourceManager.GetString("576a48bf-6cf5-4c76-a40f-e1c18873bc4e", resourceCulture);
            }
        }
        
        internal static string _576ae3a6_468e_41f8_ac6e_5a7e551797c2 {
            get {
                return ResourceManager.GetString("576ae3a6-468e-41f8-ac6e-5a7e551797c2", resourceCulture);
            }
        }
        
        internal static string _577c2011_9971_46b5_9306_f3750b6084f6 {
            get {
                return ResourceManager.GetString("577c2011-9971-46b5-9306-f3750b6084f6", resourceCulture);
            }
        }
        
        internal static string _577e41c8_a6aa_47eb_a071_d07c65fa1459 {
            get {
                return ResourceManager.GetString("577e41c8-a6aa-47eb-a071-d07c65fa1459", resourceCulture);
            }
        }
        
        internal static string _5780e7b5_190f_48ff_9495_2b796b92df32 {
            get {
                return ResourceManager.GetString("5780e7b5-190f-48ff-9495-2b796b92df32", resourceCulture);
            }
        }
        
        internal static string _5781dd79_c7f1_44a3_9ed3_8964f3560c5c {
            get {
                return ResourceManager.GetString("5781dd79-c7f1-44a3-9ed3-8964f3560c5c", resourceCulture);
            }
        }
        
        internal static string _5783e870_a289_42db_8d77_6680cead5031 {
            get {
                return ResourceManager.GetString("5783e870-a289-42db-8d77-6680cead5031", resourceCulture);
            }
        }
        
        internal static string _57903284_2af1_4464_907a_98cde312eb68 {
            get {
                return ResourceManager.GetString("57903284-2af1-4464-907a-98cde312eb68", resourceCulture);
            }
        }
        
        internal static string _57911ac5_33f2_42fe_babd_03c5278f9be0 {
            get {
                return ResourceManager.GetString("57911ac5-33f2-42fe-babd-03c5278f9be0", resourceCulture);
            }
        }
        
        internal static string _57947186_2d2d_45fd_af9c_fdbcb6397af2 {
            get {
                return ResourceManager.GetString("57947186-2d2d-45fd-af9c-fdbcb6397af2", resourceCulture);
            }
        }
        
        internal static string _5794bcf8_16cd_4509_8f9d_a74bb3c6c94f {
            get {
                return ResourceManager.GetString("5794bcf8-16cd-4509-8f9d-a74bb3c6c94f", resourceCulture);
            }
        }
        
        internal static string _5797d187_f690_41f8_82c3_1831620e0654 {
            get {
                return ResourceManager.GetString("5797d187-f690-41f8-82c3-1831620e0654", resourceCulture);
            }
        }
        
        internal static string _57ad6379_6d71_4b91_b3aa_4e0eea1d7ce3 {
            get {
                return ResourceManager.GetString("57ad6379-6d71-4b91-b3aa-4e0eea1d7ce3", resourceCulture);
            }
        }
        
        internal static string _57b8520b_4b14_4bd0_b4fe_2f5b93c775ac {
            get {
                return ResourceManager.GetString("57b8520b-4b14-4bd0-b4fe-2f5b93c775ac", resourceCulture);
            }
        }
        
        internal static string _57bcb884_8c21_4f1a_8218_cdb70efa198c {
            get {
                return ResourceManager.GetString("57bcb884-8c21-4f1a-8218-cdb70efa198c", resourceCulture);
            }
        }
        
        internal static string _57c62c8c_3d7b_4f50_bfad_af2ffc626a0c {
            get {
                return ResourceManager.GetString("57c62c8c-3d7b-4f50-bfad-af2ffc626a0c", resourceCulture);
            }
        }
        
        internal static string _57caea8d_3688_42bd_ace1_c5546f0c33bd {
            get {
                return ResourceManager.GetString("57caea8d-3688-42bd-ace1-c5546f0c33bd", resourceCulture);
            }
        }
        
        internal static string _57d3917f_e9aa_4b30_a111_452af3b7e860 {
            get {
                return ResourceManager.GetString("57d3917f-e9aa-4b30-a111-452af3b7e860", resourceCulture);
            }
        }
        
        internal static string _57e31906_54e0_4b2a_a4c6_1846a0aaab2d {
            get {
                return ResourceManager.GetString("57e31906-54e0-4b2a-a4c6-1846a0aaab2d", resourceCulture);
            }
        }
        
        internal static string _57e4f5ce_e112_47bd_836a_66adb404cbd0 {
            get {
                return ResourceManager.GetString("57e4f5ce-e112-47bd-836a-66adb404cbd0", resourceCulture);
            }
        }
        
        internal static string _57e70b55_6813_467e_8f61_92a0a1295ad4 {
            get {
                return ResourceManager.GetString("57e70b55-6813-467e-8f61-92a0a1295ad4", resourceCulture);
            }
        }
        
        internal static string _57e99485_e79e_4976_98b3_85d2581134d2 {
            get {
                return ResourceManager.GetString("57e99485-e79e-4976-98b3-85d2581134d2", resourceCulture);
            }
        }
        
        internal static string _57f048cd_81f7_4346_aa94_3865be71d1c1 {
            get {
                return ResourceManager.GetString("57f048cd-81f7-4346-aa94-3865be71d1c1", resourceCulture);
            }
        }
        
        internal static string _57f15803_79ee_4ab9_8fd8_1357a210e072 {
            get {
                return ResourceManager.GetString("57f15803-79ee-4ab9-8fd8-1357a210e072", resourceCulture);
            }
        }
        
        internal static string _57f4e195_3fec_44c4_89b2_70b508cf63b2 {
            get {
                return ResourceManager.GetString("57f4e195-3fec-44c4-89b2-70b508cf63b2", resourceCulture);
            }
        }
        
        internal static string _57fd41b6_c193_4657_8b82_9b7be5795733 {
            get {
                return ResourceManager.GetString("57fd41b6-c193-4657-8b82-9b7be5795733", resourceCulture);
            }
        }
        
        internal static string _58058cf4_f808_42a0_a287_a86509f75ac6 {
            get {
                return ResourceManager.GetString("58058cf4-f808-42a0-a287-a86509f75ac6", resourceCulture);
            }
        }
        
        internal static string _58070a94_ed44_4a8a_b44b_e99c9ed145d4 {
            get {
                return ResourceManager.GetString("58070a94-ed44-4a8a-b44b-e99c9ed145d4", resourceCulture);
            }
        }
        
        internal static string _58098c67_b040_48f6_9f93_b2176332ca66 {
            get {
                return ResourceManager.GetString("58098c67-b040-48f6-9f93-b2176332ca66", resourceCulture);
            }
        }
        
        internal static string _58186993_0700_45fd_8c47_bb1190a17034 {
            get {
                return ResourceManager.GetString("58186993-0700-45fd-8c47-bb1190a17034", resourceCulture);
            }
        }
        
        internal static string _5818c87d_918f_4368_b372_4d6092c4cb60 {
            get {
                return ResourceManager.GetString("5818c87d-918f-4368-b372-4d6092c4cb60", resourceCulture);
            }
        }
        
        internal static string _581af4b0_b34c_4eaf_af4a_528d636506d3 {
            get {
                return ResourceManager.GetString("581af4b0-b34c-4eaf-af4a-528d636506d3", resourceCulture);
            }
        }
        
        internal static string _58216579_3647_4ba0_b054_a1ff1b3c3a0d {
            get {
                return ResourceManager.GetString("58216579-3647-4ba0-b054-a1ff1b3c3a0d", resourceCulture);
            }
        }
        
        internal static string _5823646c_3c99_419e_a88f_cbcb736c910d {
            get {
                return ResourceManager.GetString("5823646c-3c99-419e-a88f-cbcb736c910d", resourceCulture);
            }
        }
        
        internal static string _5824e52f_0be5_4cf6_bf12_120f9fdcc71c {
            get {
                return ResourceManager.GetString("5824e52f-0be5-4cf6-bf12-120f9fdcc71c", resourceCulture);
            }
        }
        
        internal static string _58273732_6f16_4c6f_bd34_c41b17e1a383 {
            get {
                return ResourceManager.GetString("58273732-6f16-4c6f-bd34-c41b17e1a383", resourceCulture);
            }
        }
        
        internal static string _58284c62_c1d2_4325_8afe_442edef0efef {
            get {
                return ResourceManager.GetString("58284c62-c1d2-4325-8afe-442edef0efef", resourceCulture);
            }
        }
        
        internal static string _5829dc83_2782_4164_9e0d_1debdf10f5ea {
            get {
                return ResourceManager.GetString("5829dc83-2782-4164-9e0d-1debdf10f5ea", resourceCulture);
            }
        }
        
        internal static string _58314ced_0319_496c_be0c_7d935372bced {
            get {
                return ResourceManager.GetString("58314ced-0319-496c-be0c-7d935372bced", resourceCulture);
            }
        }
        
        internal static string _583201b7_4c46_4180_be4f_ee7410a50264 {
            get {
                return ResourceManager.GetString("583201b7-4c46-4180-be4f-ee7410a50264", resourceCulture);
            }
        }
        
        internal static string _58320d1b_75aa_4124_8ff1_df0e55fe9598 {
            get {
                return ResourceManager.GetString("58320d1b-75aa-4124-8ff1-df0e55fe9598", resourceCulture);
            }
        }
        
        internal static string _5838289b_0bce_4edd_9cb5_1a0c7218ccef {
            get {
                return ResourceManager.GetString("5838289b-0bce-4edd-9cb5-1a0c7218ccef", resourceCulture);
            }
        }
        
        internal static string _583a7385_bf0a_438c_902d_a24fd06ad84f {
            get {
                return ResourceManager.GetString("583a7385-bf0a-438c-902d-a24fd06ad84f", resourceCulture);
            }
        }
        
        internal static string _58444434_bb0f_4ad2_85e0_8fa5e06666a8 {
            get {
                return ResourceManager.GetString("58444434-bb0f-4ad2-85e0-8fa5e06666a8", resourceCulture);
            }
        }
        
        internal static string _5846208e_ff50_47c5_975b_c0320dbb761f {
            get {
                return ResourceManager.GetString("5846208e-ff50-47c5-975b-c0320dbb761f", resourceCulture);
            }
        }
        
        internal static string _5846dae4_ec2a_46ad_86b4_44a8dc59d3d7 {
            get {
                return ResourceManager.GetString("5846dae4-ec2a-46ad-86b4-44a8dc59d3d7", resourceCulture);
            }
        }
        
        internal static string _5852693f_2478_41e5_90ba_bd3b021ef6a2 {
            get {
                return ResourceManager.GetString("5852693f-2478-41e5-90ba-bd3b021ef6a2", resourceCulture);
            }
        }
        
        internal static string _58531761_e826_4485_bd4c_e1a1d279c048 {
            get {
                return ResourceManager.GetString("58531761-e826-4485-bd4c-e1a1d279c048", resourceCulture);
            }
        }
        
        internal static string _5856218b_b3e0_42a7_a623_590089fa56e9 {
            get {
                return ResourceManager.GetString("5856218b-b3e0-42a7-a623-590089fa56e9", resourceCulture);
            }
        }
    }
}
