namespace Solvorio.AccessControl {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class AlsanoUID {

        internal static string _6d9d1167_2233_43ae_8b3e_aa6a4c8a8bc6 {
            get {
                return ResourceManager.GetString("6d9d1167-2233-43ae-8b3e-aa6a4c8a8bc6", resourceCulture);
            }
        }
        
        internal static string _6d947881_70c3_46ef_803b_40c88c078319 {
            get {
                return ResourceManager.GetString("6d947881-70c3-46ef-803b-40c88c078319", resourceCulture);
            }
        }
        
        internal static string _6d916af8_dfed_42b6_ab63_038bb33ebf00 {
            get {
                return ResourceManager.GetString("6d916af8-dfed-42b6-ab63-038bb33ebf00", resourceCulture);
            }
        }
        
        internal static string _6d8c480e_8114_4509_92e2_257082fa65cb {
            get {
                return ResourceManager.GetString("6d8c480e-8114-4509-92e2-257082fa65cb", resourceCulture);
            }
        }
        
        internal static string _6d88c9ea_deac_4dfb_ad8d_9eaa95f22796 {
            get {
                return ResourceManager.GetString("6d88c9ea-deac-4dfb-ad8d-9eaa95f22796", resourceCulture);
            }
        }
        
        internal static string _6d8361ba_d629_4969_8cc8_0d8c4ff5f40a {
            get {
                return ResourceManager.GetString("6d8361ba-d629-4969-8cc8-0d8c4ff5f40a", resourceCulture);
            }
        }
        
        internal static string _6d70ecaa_2a8a_4d1f_bfd4_c7041d78233d {
            get {
                return ResourceManager.GetString("6d70ecaa-2a8a-4d1f-bfd4-c7041d78233d", resourceCulture);
            }
        }
        
        internal static string _6d669693_bfd9_4d5a_a931_fc242b43a04b {
            get {
                return ResourceManager.GetString("6d669693-bfd9-4d5a-a931-fc242b43a04b", resourceCulture);
            }
        }
        
        internal static string _6d61b7a6_f2be_4d65_bfac_e2171a6a7965 {
            get {
                return ResourceManager.GetString("6d61b7a6-f2be-4d65-bfac-e2171a6a7965", resourceCulture);
            }
        }
        
        internal static string _6d5eadc0_bd46_4a0a_ac25_05f04b9ef380 {
            get {
                return ResourceManager.GetString("6d5eadc0-bd46-4a0a-ac25-05f04b9ef380", resourceCulture);
            }
        }
        
        internal static string _6d5dc1f2_e326_43c2_9d63_318b7dc6aa9f {
            get {
                return ResourceManager.GetString("6d5dc1f2-e326-43c2-9d63-318b7dc6aa9f", resourceCulture);
            }
        }
        
        internal static string _6d505873_3a3a_488d_8e95_0ec61848c029 {
            get {
                return ResourceManager.GetString("6d505873-3a3a-488d-8e95-0ec61848c029", resourceCulture);
            }
        }
        
        internal static string _6d4e9a59_7eab_4feb_8c99_7e11b90eac4f {
            get {
                return ResourceManager.GetString("6d4e9a59-7eab-4feb-8c99-7e11b90eac4f", resourceCulture);
            }
        }
        
        internal static string _6d4d4768_d3a7_4d1b_878c_98e310cdb11b {
            get {
                return ResourceManager.GetString("6d4d4768-d3a7-4d1b-878c-98e310cdb11b", resourceCulture);
            }
        }
        
        internal static string _6d459204_0ecb_437d_bc24_869a26a61565 {
            get {
                return ResourceManager.GetString("6d459204-0ecb-437d-bc24-869a26a61565", resourceCulture);
            }
        }
        
        internal static string _6d31fb3b_bcc2_4e9f_8469_9ab0960a0aec {
            get {
                return ResourceManager.GetString("6d31fb3b-bcc2-4e9f-8469-9ab0960a0aec", resourceCulture);
            }
        }
        
        internal static string _6d2d1499_9caa_4374_9c4f_0f1578bcbfaf {
            get {
                return ResourceManager.GetString("6d2d1499-9caa-4374-9c4f-0f1578bcbfaf", resourceCulture);
            }
        }
        
        internal static string _6d2ca859_ab19_4750_aab2_51f123a4ae4b {
            get {
                return ResourceManager.GetString("6d2ca859-ab19-4750-aab2-51f123a4ae4b", resourceCulture);
            }
        }
        
        internal static string _6d2a2858_dc23_4d30_b42d_8e9dd6b8fb11 {
            get {
                return ResourceManager.GetString("6d2a2858-dc23-4d30-b42d-8e9dd6b8fb11", resourceCulture);
            }
        }
        
        internal static string _6d23862a_7c08_4d6b_852e_beff7d7d7152 {
            get {
                return ResourceManager.GetString("6d23862a-7c08-4d6b-852e-beff7d7d7152", resourceCulture);
            }
        }
        
        internal static string _6d16704d_7382_4475_98f9_29c21d97b882 {
            get {
                return ResourceManager.GetString("6d16704d-7382-4475-98f9-29c21d97b882", resourceCulture);
            }
        }
        
        internal static string _6d14b581_d112_4232_ab2b_2f9b180d2eda {
            get {
                return ResourceManager.GetString("6d14b581-d112-4232-ab2b-2f9b180d2eda", resourceCulture);
            }
        }
        
        internal static string _6d0f8835_0b20_4af7_b7f6_b0be590e1ad9 {
            get {
                return ResourceManager.GetString("6d0f8835-0b20-4af7-b7f6-b0be590e1ad9", resourceCulture);
            }
        }
        
        internal static string _6d0d40f0_c560_4e58_814e_310fbc9a1dda {
            get {
                return ResourceManager.GetString("6d0d40f0-c560-4e58-814e-310fbc9a1dda", resourceCulture);
            }
        }
        
        internal static string _6d09b7ff_52cf_4dd7_a354_1affa32c4be3 {
            get {
                return ResourceManager.GetString("6d09b7ff-52cf-4dd7-a354-1affa32c4be3", resourceCulture);
            }
        }
        
        internal static string _6cff498d_abb9_492c_9d73_e656419edf22 {
            get {
                return ResourceManager.GetString("6cff498d-abb9-492c-9d73-e656419edf22", resourceCulture);
            }
        }
        
        internal static string _6cfdede5_e995_40ad_bdf2_bfbc3278ed6a {
            get {
                return ResourceManager.GetString("6cfdede5-e995-40ad-bdf2-bfbc3278ed6a", resourceCulture);
            }
        }
        
        internal static string _6cf660c3_8304_4cda_9abd_91a9288d9d6b {
            get {
                return ResourceManager.GetString("6cf660c3-8304-4cda-9abd-91a9288d9d6b", resourceCulture);
            }
        }
        
        internal static string _6ced4fba_ce4c_42d7_891d_9274cf095ac7 {
            get {
                return ResourceManager.GetString("6ced4fba-ce4c-42d7-891d-9274cf095ac7", resourceCulture);
            }
        }
        
        internal static string _6ceae2e6_0f7a_44f4_b961_484e33c9a6fd {
            get {
                return ResourceManager.GetString("6ceae2e6-0f7a-44f4-b961-484e33c9a6fd", resourceCulture);
            }
        }
        
        internal static string _6ce6659a_fd4d_4bba_b5c6_86fc99c2eb45 {
            get {
                return ResourceManager.GetString("6ce6659a-fd4d-4bba-b5c6-86fc99c2eb45", resourceCulture);
            }
        }
        
        internal static string _6cd06d56_aa76_4776_a5c9_a2dff4f0ecbc {
            get {
                return ResourceManager.GetString("6cd06d56-aa76-4776-a5c9-a2dff4f0ecbc", resourceCulture);
            }
        }
        
        internal static string _6cbb7b12_c2c7_4486_9cf8_7668ba2993f7 {
            get {
                return ResourceManager.GetString("6cbb7b12-c2c7-4486-9cf8-7668ba2993f7", resourceCulture);
            }
        }
        
        internal static string _6cb9d997_ea4f_4e9b_a445_a329668c04f3 {
            get {
                return ResourceManager.GetString("6cb9d997-ea4f-4e9b-a445-a329668c04f3", resourceCulture);
            }
        }
        
        internal static string _6cb7ec67_4bb4_450b_a1f4_68d12675327e {
            get {
                return ResourceManager.GetString("6cb7ec67-4bb4-450b-a1f4-68d12675327e", resourceCulture);
            }
        }
        
        internal static string _6cb3e4f0_c70f_4bc9_8018_eec9842de4ee {
            get {
                return ResourceManager.GetString("6cb3e4f0-c70f-4bc9-8018-eec9842de4ee", resourceCulture);
            }
        }
        
        internal static string _6cad0100_f8f8_4cf4_9115_ddb9018976bb {
            get {
                return ResourceManager.GetString("6cad0100-f8f8-4cf4-9115-ddb9018976bb", resourceCulture);
            }
        }
        
        internal static string _6caa3015_327b_4e2a_8cf4_5924dc2157bd {
            get {
                return ResourceManager.GetString("6caa3015-327b-4e2a-8cf4-5924dc2157bd", resourceCulture);
            }
        }
        
        internal static string _6ca87221_3b96_4e49_8075_7d23bd79f169 {
            get {
                return ResourceManager.GetString("6ca87221-3b96-4e49-8075-7d23bd79f169", resourceCulture);
            }
        }
        
        internal static string _6ca3d101_8c23_4c9f_9175_e686b2a1252d {
            get {
                return ResourceManager.GetString("6ca3d101-8c23-4c9f-9175-e686b2a1252d", resourceCulture);
            }
        }
        
        internal static string _6c9fc917_3a24_41a3_8c18_6bb238917edb {
            get {
                return ResourceManager.GetString("6c9fc917-3a24-41a3-8c18-6bb238917edb", resourceCulture);
            }
        }
        
        internal static string _6c9cc157_626c_4a04_b8e1_0e42b21a2b48 {
            get {
                return ResourceManager.GetString("6c9cc157-626c-4a04-b8e1-0e42b21a2b48", resourceCulture);
            }
        }
        
        internal static string _6c96de3f_6d12_4b0c_83b8_dd00b0b5046a {
            get {
                return ResourceManager.GetString("6c96de3f-6d12-4b0c-83b8-dd00b0b5046a", resourceCulture);
            }
        }
        
        internal static string _6c8d6ba9_e90f_4ed5_a3ab_024286aaf584 {
            get {
                return ResourceManager.GetString("6c8d6ba9-e90f-4ed5-a3ab-024286aaf584", resourceCulture);
            }
        }
        
        internal static string _6c8a4c77_95d1_4bfa_a473_b15aa5215bd1 {
            get {
                return ResourceManager.GetString("6c8a4c77-95d1-4bfa-a473-b15aa5215bd1", resourceCulture);
            }
        }
        
        internal static string _6c8a0238_03e0_40fd_9cbf_261ab4e5e0ad {
            get {
                return ResourceManager.GetString("6c8a0238-03e0-40fd-9cbf-261ab4e5e0ad", resourceCulture);
            }
        }
        
        internal static string _6c7f68ee_294e_4a77_8e77_45febdf09d7c {
            get {
                return ResourceManager.GetString("6c7f68ee-294e-4a77-8e77-45febdf09d7c", resourceCulture);
            }
        }
        
        internal static string _6c799a39_f6cf_4106_9d28_89f2f8491773 {
            get {
                return ResourceManager.GetString("6c799a39-f6cf-4106-9d28-89f2f8491773", resourceCulture);
            }
        }
        
        internal static string _6c782d61_d135_407f_97cb_b56897c35908 {
            get {
                return ResourceManager.GetString("6c782d61-d135-407f-97cb-b56897c35908", resourceCulture);
            }
        }
        
        internal static string _6c75fce4_84c4_4a7d_ab2b_517d0d13f1c8 {
            get {
                return ResourceManager.GetString("6c75fce4-84c4-4a7d-ab2b-517d0d13f1c8", resourceCulture);
            }
        }
        
        internal static string _6c721935_b265_45a5_b6b7_475228ed6b1a {
            get {
                return ResourceManager.GetString("6c721935-b265-45a5-b6b7-475228ed6b1a", resourceCulture);
            }
        }
        
        internal static string _6c7003ac_c09a_4dcf_968b_7aed82bb0efe {
            get {
                return ResourceManager.GetString("6c7003ac-c09a-4dcf-968b-7aed82bb0efe", resourceCulture);
            }
        }
        
        internal static string _6c6c18bc_c9fd_4c99_aee4_37edbaf3eed7 {
            get {
                return ResourceManager.GetString("6c6c18bc-c9fd-4c99-aee4-37edbaf3eed7", resourceCulture);
            }
        }
        
        internal static string _6c695755_2e2e_4242_ab6b_547b53bf2862 {
            get {
                return ResourceManager.GetString("6c695755-2e2e-4242-ab6b-547b53bf2862", resourceCulture);
            }
        }
        
        internal static string _6c5f8a54_1895_49af_b2ce_d36d385be0d7 {
            get {
                return ResourceManager.GetString("6c5f8a54-1895-49af-b2ce-d36d385be0d7", resourceCulture);
            }
        }
        
        internal static string _6c59f50a_4962_4d51_aec1_32661b0190a6 {
            get {
                return ResourceManager.GetString("6c59f50a-4962-4d51-aec1-32661b0190a6", resourceCulture);
            }
        }
        
        internal static string _6c56d0be_f0e9_4f7e_a6d3_442924440ce8 {
            get {
                return ResourceManager.GetString("6c56d0be-f0e9-4f7e-a6d3-442924440ce8", resourceCulture);
            }
        }
        
        internal static string _6c56a7f2_1380_4054_aa94_ff22f20dd770 {
            get {
                return ResourceManager.GetString("6c56a7f2-1380-4054-aa94-ff22f20dd770", resourceCulture);
            }
        }
        
        internal static string _6c52fff9_b8f3_4a56_a89e_2d4b15998e03 {
            get {
                return ResourceManager.GetString("6c52fff9-b8f3-4a56-a89e-2d4b15998e03", resourceCulture);
            }
        }
        
        internal static string _6c4c6750_dd7e_4ed9_a896_f0df898e3a61 {
            get {
                return ResourceManager.GetString("6c4c6750-dd7e-4ed9-a896-f0df898e3a61", resourceCulture);
            }
        }
        
        internal static string _6c4b4fcf_6c3e_46ed_902b_26fc4c855985 {
            get {
                return ResourceManager.GetString("6c4b4fcf-6c3e-46ed-902b-26fc4c855985", resourceCulture);
            }
        }
        
        internal static string _6c3ffe31_d2a1_40c8_8175_09e74c584d87 {
            get {
                return ResourceManager.GetString("6c3ffe31-d2a1-40c8-8175-09e74c584d87", resourceCulture);
            }
        }
        
        internal static string _6c26f47e_1750_4b7d_b11e_f284df48461a {
            get {
                return ResourceManager.GetString("6c26f47e-1750-4b7d-b11e-f284df48461a", resourceCulture);
            }
        }
        
        internal static string _6c1fbb54_18e0_4161_8a7f_b13067353bdd {
            get {
                return ResourceManager.GetString("6c1fbb54-18e0-4161-8a7f-b13067353bdd", resourceCulture);
            }
        }
        
        internal static string _6c172ffe_66b5_452a_84bb_bdd4c484272a {
            get {
                return ResourceManager.GetString("6c172ffe-66b5-452a-84bb-bdd4c484272a", resourceCulture);
            }
        }
        
        internal static string _6c13eaf6_123d_4ffb_a118_5d46de5afd3b {
            get {
                return ResourceManager.GetString("6c13eaf6-123d-4ffb-a118-5d46de5afd3b", resourceCulture);
            }
        }
        
        internal static string _6c116bd5_dd25_4f54_b9ae_e79f95a4c74b {
            get {
                return ResourceManager.GetString("6c116bd5-dd25-4f54-b9ae-e79f95a4c74b", resourceCulture);
            }
        }
        
        internal static string _6c1168af_6aac_4941_b397_898b3e61ebdd {
            get {
                return ResourceManager.GetString("6c1168af-6aac-4941-b397-898b3e61ebdd", resourceCulture);
            }
        }
        
        internal static string _6c10d2f1_74be_40b2_b28d_0e66541bf419 {
            get {
                return ResourceManager.GetString("6c10d2f1-74be-40b2-b28d-0e66541bf419", resourceCulture);
            }
        }
        
        internal static string _6c10b508_e950_4cad_b5b9_5f79fb9f6dad {
            get {
                return ResourceManager.GetString("6c10b508-e950-4cad-b5b9-5f79fb9f6dad", resourceCulture);
            }
        }
        
        internal static string _6c0cb6e9_2fb2_446b_96be_93c3eb1e2662 {
            get {
                return ResourceManager.GetString("6c0cb6e9-2fb2-446b-96be-93c3eb1e2662", resourceCulture);
            }
        }
        
        internal static string _6bf88066_bd81_4405_9927_2af3b61754e2 {
            get {
                return ResourceManager.GetString("6bf88066-bd81-4405-9927-2af3b61754e2", resourceCulture);
            }
        }
        
        internal static string _6befe3b9_69db_47ab_9429_2b50c9595c3c {
            get {
                return ResourceManager.GetString("6befe3b9-69db-47ab-9429-2b50c9595c3c", resourceCulture);
            }
        }
        
        internal static string _6bec7134_ebd0_4c54_be87_3cd3d10ab3c4 {
            get {
                return ResourceManager.GetString("6bec7134-ebd0-4c54-be87-3cd3d10ab3c4", resourceCulture);
            }
        }
        
        internal static string _6be6450d_8dbf_4fa5_90d4_0e76a6ed3e17 {
            get {
                return ResourceManager.GetString("6be6450d-8dbf-4fa5-90d4-0e76a6ed3e17", resourceCulture);
            }
        }
        
        internal static string _6be23119_9696_4156_9c82_2854ad6d2cc5 {
            get {
                return ResourceManager.GetString("6be23119-9696-4156-9c82-2854ad6d2cc5", resourceCulture);
            }
        }
        
        internal static string _6be0126b_8f95_40c8_b8e2_7661e44993f5 {
            get {
                return ResourceManager.GetString("6be0126b-8f95-40c8-b8e2-7661e44993f5", resourceCulture);
            }
        }
        
        internal static string _6bd5f78b_c96d_4033_a162_9337095d6df3 {
            get {
                return ResourceManager.GetString("6bd5f78b-c96d-4033-a162-9337095d6df3", resourceCulture);
            }
        }
        
        internal static string _6bd25664_6db5_4660_8b61_837b17c1d242 {
            get {
                return ResourceManager.GetString("6bd25664-6db5-4660-8b61-837b17c1d242", resourceCulture);
            }
        }
        
        internal static string _6bb7fe2b_fffc_4da9_af52_58fc573d4dd8 {
            get {
                return ResourceManager.GetString("6bb7fe2b-fffc-4da9-af52-58fc573d4dd8", resourceCulture);
            }
        }
        
        internal static string _6baed952_db23_44c8_8ddf_289ac7e37e7f {
            get {
                return ResourceManager.GetString("6baed952-db23-44c8-8ddf-289ac7e37e7f", resourceCulture);
            }
        }
        
        internal static string _6ba59f7b_5f53_41cc_a815_fcba6e3d778e {
            get {
                return ResourceManager.GetString("6ba59f7b-5f53-41cc-a815-fcba6e3d778e", resourceCulture);
            }
        }
        
        internal static string _6b892250_ec31_480f_8574_dbe34dd70823 {
            get {
                return ResourceManager.GetString("6b892250-ec31-480f-8574-dbe34dd70823", resourceCulture);
            }
        }
        
        internal static string _6b8848c0_7754_433c_ba2f_955b659371b5 {
            get {
                return ResourceManager.GetString("6b8848c0-7754-433c-ba2f-955b659371b5", resourceCulture);
            }
        }
        
        internal static string _6b695846_0480_4491_8678_ba1b1987799e {
            get {
                return ResourceManager.GetString("6b695846-0480-4491-8678-ba1b1987799e", resourceCulture);
            }
        }
        
        internal static string _6b55bf29_09a3_4677_8fe3_3d47d9f4a0a8 {
            get {
                return ResourceManager.GetString("6b55bf29-09a3-4677-8fe3-3d47d9f4a0a8", resourceCulture);
            }
        }
        
        internal static string _6b50c55f_a9de_4105_b537_73a8d64a0e5a {
            get {
                return ResourceManager.GetString("6b50c55f-a9de-4105-b537-73a8d64a0e5a", resourceCulture);
            }
        }
        
        internal static string _6b50a10b_97c6_4ad7_a1c4_4daaa769f5bc {
            get {
                return ResourceManager.GetString("6b50a10b-97c6-4ad7-a1c4-4daaa769f5bc", resourceCulture);
            }
        }
        
        internal static string _6b4fa051_cc6d_4d1d_a2a1_a778e8fcdb61 {
            get {
                return ResourceManager.GetString("6b4fa051-cc6d-4d1d-a2a1-a778e8fcdb61", resourceCulture);
            }
        }
        
        internal static string _6b4ec142_60f8_4641_9848_fcddc81ce9bb {
            get {
                return ResourceManager.GetString("6b4ec142-60f8-4641-9848-fcddc81ce9bb", resourceCulture);
            }
        }
        
        internal static string _6b4862ae_52c6_42e2_a1a4_3b811da0d2e6 {
            get {
                return ResourceManager.GetString("6b4862ae-52c6-42e2-a1a4-3b811da0d2e6", resourceCulture);
            }
        }
        
        internal static string _6b479fd2_3c71_4b20_9538_1e30e65c48bb {
            get {
                return ResourceManager.GetString("6b479fd2-3c71-4b20-9538-1e30e65c48bb", resourceCulture);
            }
        }
        
        internal static string _6b473d78_6f92_449f_b1c9_888e166a7dc3 {
            get {
                return ResourceManager.GetString("6b473d78-6f92-449f-b1c9-888e166a7dc3", resourceCulture);
            }
        }
        
        internal static string _6b382009_fba6_47c1_818c_45c2610160c4 {
            get {
                return ResourceManager.GetString("6b382009-fba6-47c1-818c-45c2610160c4", resourceCulture);
            }
        }
        
        internal static string _6b378af9_34ff_4a0b_bb4f_0e0447616e90 {
            get {
                return ResourceManager.GetString("6b378af9-34ff-4a0b-bb4f-0e0447616e90", resourceCulture);
            }
        }
        
        internal static string _6b3722f5_d419_420b_97b6_ed72059dd8dd {
            get {
                return ResourceManager.GetString("6b3722f5-d419-420b-97b6-ed72059dd8dd", resourceCulture);
            }
        }
        
        internal static string _6b2979de_1055_468c_81a5_7b0f5f7f58e1 {
            get {
                return ResourceManager.GetString("6b2979de-1055-468c-81a5-7b0f5f7f58e1", resourceCulture);
            }
        }
        
        internal static string _6b221910_2286_44d0_8570_7ec7995693d2 {
            get {
                return ResourceManager.GetString("6b221910-2286-44d0-8570-7ec7995693d2", resourceCulture);
            }
        }
        
        internal static string _6b1e0f94_0063_4e23_aa0c_f33a8aff21dd {
            get {
                return ResourceManager.GetString("6b1e0f94-0063-4e23-aa0c-f33a8aff21dd", resourceCulture);
            }
        }
        
        internal static string _6b1d69a4_0e0f_4bc9_b7c3_40795b3d05fd {
            get {
                return ResourceManager.GetString("6b1d69a4-0e0f-4bc9-b7c3-40795b3d05fd", resourceCulture);
            }
        }
        
        internal static string _6b19adca_874b_44f2_b6ee_379b59a820fb {
            get {
                return ResourceManager.GetString("6b19adca-874b-44f2-b6ee-379b59a820fb", resourceCulture);
            }
        }
        
        internal static string _6b15c69c_acd4_4826_ae5f_e0f35fab2492 {
            get {
                return ResourceManager.GetString("6b15c69c-acd4-4826-ae5f-e0f35fab2492", resourceCulture);
            }
        }
        
        internal static string _6b14b207_46f3_4136_bc92_890a800d9fb8 {
            get {
                return ResourceManager.GetString("6b14b207-46f3-4136-bc92-890a800d9fb8", resourceCulture);
            }
        }
        
        internal static string _6b0e99e6_02f2_422d_859f_ec63fe273e3a {
            get {
                return ResourceManager.GetString("6b0e99e6-02f2-422d-859f-ec63fe273e3a", resourceCulture);
            }
        }
        
        internal static string _6b040a45_c15c_4a27_92ca_2252f04925cf {
            get {
                return ResourceManager.GetString("6b040a45-c15c-4a27-92ca-2252f04925cf", resourceCulture);
            }
        }
        
        internal static string _6b01c8ac_2913_4e41_81cb_e4805b25bd38 {
            get {
                return ResourceManager.GetString("6b01c8ac-2913-4e41-81cb-e4805b25bd38", resourceCulture);
            }
        }
        
        internal static string _6afbd0c0_f818_4331_9da2_9fc6439fda19 {
            get {
                return ResourceManager.GetString("6afbd0c0-f818-4331-9da2-9fc6439fda19", resourceCulture);
            }
        }
        
        internal static string _6af8ccff_0682_49ef_bec7_e2379239ccf0 {
            get {
                return ResourceManager.GetString("6af8ccff-0682-49ef-bec7-e2379239ccf0", resourceCulture);
            }
        }
        
        internal static string _6af78ec7_981b_410c_8f61_56c8c9d400a4 {
            get {
                return ResourceManager.GetString("6af78ec7-981b-410c-8f61-56c8c9d400a4", resourceCulture);
            }
        }
        
        internal static string _6af6ed42_3c72_444d_883c_19162227123b {
            get {
                return ResourceManager.GetString("6af6ed42-3c72-444d-883c-19162227123b", resourceCulture);
            }
        }
        
        internal static string _6af61736_e8bd_4224_9028_7eaed64641f5 {
            get {
                return ResourceManager.GetString("6af61736-e8bd-4224-9028-7eaed64641f5", resourceCulture);
            }
        }
        
        internal static string _6af23a8f_bd40_4eac_b425_444e2ca5ec56 {
            get {
                return ResourceManager.GetString("6af23a8f-bd40-4eac-b425-444e2ca5ec56", resourceCulture);
            }
        }
        
        internal static string _6aea09d7_e8ce_48f1_82f7_3ee38ae5c736 {
            get {
                return ResourceManager.GetString("6aea09d7-e8ce-48f1-82f7-3ee38ae5c736", resourceCulture);
            }
        }
        
        internal static string _6adcf27e_5693_4632_8a11_7067fedf3030 {
            get {
                return ResourceManager.GetString("6adcf27e-5693-4632-8a11-7067fedf3030", resourceCulture);
            }
        }
        
        internal static string _6ada58f4_3f02_4172_947a_cfa36f888679 {
            get {
                return ResourceManager.GetString("6ada58f4-3f02-4172-947a-cfa36f888679", resourceCulture);
            }
        }
        
        internal static string _6ad8e965_b4ff_4377_8e39_9ad1e78abfd5 {
            get {
                return ResourceManager.GetString("6ad8e965-b4ff-4377-8e39-9ad1e78abfd5", resourceCulture);
            }
        }
        
        internal static string _6acf8a4b_98a1_4cc9_9b42_4b7704e16880 {
            get {
                return ResourceManager.GetString("6acf8a4b-98a1-4cc9-9b42-4b7704e16880", resourceCulture);
            }
        }
        
        internal static string _6acefed0_196f_4dae_a576_0d8c73df5d12 {
            get {
                return ResourceManager.GetString("6acefed0-196f-4dae-a576-0d8c73df5d12", resourceCulture);
            }
        }
        
        internal static string _6ac97cf9_1838_4e3a_a7d6_704bd89d1fb4 {
            get {
                return ResourceManager.GetString("6ac97cf9-1838-4e3a-a7d6-704bd89d1fb4", resourceCulture);
            }
        }
        
        internal static string _6ac560b9_6f53_486d_9401_ad1d04644822 {
            get {
                return ResourceManager.GetString("6ac560b9-6f53-486d-9401-ad1d04644822", resourceCulture);
            }
        }
        
        internal static string _6ac32ef5_dfdc_49f4_9b87_7fb3d5b79251 {
            get {
                return ResourceManager.GetString("6ac32ef5-dfdc-49f4-9b87-7fb3d5b79251", resourceCulture);
            }
        }
        
        internal static string _6ac04d59_7a3d_4a3d_900a_c90dbe939bf5 {
            get {
                return ResourceManager.GetString("6ac04d59-7a3d-4a3d-900a-c90dbe939bf5", resourceCulture);
            }
        }
        
        internal static string _6ab6c28f_b52d_413a_a7be_2a75a114d2f9 {
            get {
                return ResourceManager.GetString("6ab6c28f-b52d-413a-a7be-2a75a114d2f9", resourceCulture);
            }
        }
        
        internal static string _6ab46a2d_c2fe_46ec_ada0_5dcbf620e238 {
            get {
                return ResourceManager.GetString("6ab46a2d-c2fe-46ec-ada0-5dcbf620e238", resourceCulture);
            }
        }
        
        internal static string _6aab5cef_a72e_41fe_b6e2_ad982f79e4ce {
            get {
                return ResourceManager.GetString("6aab5cef-a72e-41fe-b6e2-ad982f79e4ce", resourceCulture);
            }
        }
        
        internal static string _6aa463f2_c5a2_477e_8ecb_96fca6ccc23e {
            get {
                return ResourceManager.GetString("6aa463f2-c5a2-477e-8ecb-96fca6ccc23e", resourceCulture);
            }
        }
        
        internal static string _6a9d47f0_cfe6_42f9_9cb0_0e72d9abf873 {
            get {
                return ResourceManager.GetString("6a9d47f0-cfe6-42f9-9cb0-0e72d9abf873", resourceCulture);
            }
        }
        
        internal static string _6a9765ab_0997_4cf3_b903_19ba1d57c028 {
            get {
                return ResourceManager.GetString("6a9765ab-0997-4cf3-b903-19ba1d57c028", resourceCulture);
            }
        }
        
        internal static string _6a85fbce_25b7_420c_ab9e_747656e9944d {
            get {
                return ResourceManager.GetString("6a85fbce-25b7-420c-ab9e-747656e9944d", resourceCulture);
            }
        }
        
        internal static string _6a849f09_8a52_4907_9ade_e744e652950e {
            get {
                return ResourceManager.GetString("6a849f09-8a52-4907-9ade-e744e652950e", resourceCulture);
            }
        }
        
        internal static string _6a83a72d_945d_49ff_aed9_a35bd040c4b9 {
            get {
                return ResourceManager.GetString("6a83a72d-945d-49ff-aed9-a35bd040c4b9", resourceCulture);
            }
        }
        
        internal static string _6a80a50d_7fca_4a29_b78b_412087c5690a {
            get {
                return ResourceManager.GetString("6a80a50d-7fca-4a29-b78b-412087c5690a", resourceCulture);
            }
        }
        
        internal static string _6a75d2db_682a_4dfb_9eb0_1bd7e9c26e25 {
            get {
                return ResourceManager.GetString("6a75d2db-682a-4dfb-9eb0-1bd7e9c26e25", resourceCulture);
            }
        }
        
        internal static string _6a75a0c4_95c6_46bf_a735_e54f102cd84f {
            get {
                return ResourceManager.GetString("6a75a0c4-95c6-46bf-a735-e54f102cd84f", resourceCulture);
            }
        }
        
        internal static string _6a72df66_570d_45db_9a71_8ea7dfb9d557 {
            get {
                return ResourceManager.GetString("6a72df66-570d-45db-9a71-8ea7dfb9d557", resourceCulture);
            }
        }
        
        internal static string _6a728308_d305_4822_9bda_a877838cb895 {
            get {
                return ResourceManager.GetString("6a728308-d305-4822-9bda-a877838cb895", resourceCulture);
            }
        }
        
        internal static string _6a67f273_dac8_4945_bb8c_5912c5d1258c {
            get {
                return ResourceManager.GetString("6a67f273-dac8-4945-bb8c-5912c5d1258c", resourceCulture);
            }
        }
        
        internal static string _6a5d9976_37ec_4f63_a97c_22d2cf812f76 {
            get {
                return ResourceManager.GetString("6a5d9976-37ec-4f63-a97c-22d2cf812f76", resourceCulture);
            }
        }
        
        internal static string _6a52f7ff_56ec_4b22_b423_f6a9aada3cf6 {
            get {
                return ResourceManager.GetString("6a52f7ff-56ec-4b22-b423-f6a9aada3cf6", resourceCulture);
            }
        }
    }
}
