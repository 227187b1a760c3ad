namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {

        internal static string _4c7a0ebc_1727_472f_90ff_a8a3bf3d2ba1 {
            get {
                return ResourceManager.GetString("4c7a0ebc-1727-472f-90ff-a8a3bf3d2ba1", resourceCulture);
            }
        }

        internal static string _4c8c2157_77fb_4060_b468_b4369355ef65 {
            get {
                return ResourceManager.GetString("4c8c2157-77fb-4060-b468-b4369355ef65", resourceCulture);
            }
        }

        internal static string _4c9533e4_01e0_450c_8b6d_5a72a79980e6 {
            get {
                return ResourceManager.GetString("4c9533e4-01e0-450c-8b6d-5a72a79980e6", resourceCulture);
            }
        }

        internal static string _4c956836_4ebc_42dc_974c_84ca4c411b2e {
            get {
                return ResourceManager.GetString("4c956836-4ebc-42dc-974c-84ca4c411b2e", resourceCulture);
            }
        }

        internal static string _4ca07394_bbdd_4d5c_b20e_036a5ad19203 {
            get {
                return ResourceManager.GetString("4ca07394-bbdd-4d5c-b20e-036a5ad19203", resourceCulture);
            }
        }

        internal static string _4ca0f978_7c2c_4c2e_8d9b_bc1706ab22b2 {
            get {
                return ResourceManager.GetString("4ca0f978-7c2c-4c2e-8d9b-bc1706ab22b2", resourceCulture);
            }
        }

        internal static string _4ca1703f_d0f9_450a_8e3d_45f47bbbf380 {
            get {
                return ResourceManager.GetString("4ca1703f-d0f9-450a-8e3d-45f47bbbf380", resourceCulture);
            }
        }

        internal static string _4ca1947c_844d_4226_aa7d_46ed5441bb16 {
            get {
                return ResourceManager.GetString("4ca1947c-844d-4226-aa7d-46ed5441bb16", resourceCulture);
            }
        }

        internal static string _4ca227c3_5911_4e8c_9ce8_bc39c9cb3bf8 {
            get {
                return ResourceManager.GetString("4ca227c3-5911-4e8c-9ce8-bc39c9cb3bf8", resourceCulture);
            }
        }

        internal static string _4ca515a2_b5c8_4a1f_8e03_ccdfef86a005 {
            get {
                return ResourceManager.GetString("4ca515a2-b5c8-4a1f-8e03-ccdfef86a005", resourceCulture);
            }
        }

        internal static string _4cab0da6_dae8_4c0c_8344_22de1dfbf591 {
            get {
                return ResourceManager.GetString("4cab0da6-dae8-4c0c-8344-22de1dfbf591", resourceCulture);
            }
        }

        internal static string _4cad3686_a460_4273_a845_80d6de7bb42a {
            get {
                return ResourceManager.GetString("4cad3686-a460-4273-a845-80d6de7bb42a", resourceCulture);
            }
        }

        internal static string _4cb28761_40b7_4f06_b8d3_8674b8788607 {
            get {
                return ResourceManager.GetString("4cb28761-40b7-4f06-b8d3-8674b8788607", resourceCulture);
            }
        }

        internal static string _4cb37d86_557f_4082_9d5d_defd68883291 {
            get {
                return ResourceManager.GetString("4cb37d86-557f-4082-9d5d-defd68883291", resourceCulture);
            }
        }

        internal static string _4cb41388_30c3_4328_b9e2_ecfa6f3b5750 {
            get {
                return ResourceManager.GetString("4cb41388-30c3-4328-b9e2-ecfa6f3b5750", resourceCulture);
            }
        }

        internal static string _4cb4593e_accd_4645_b1a2_acd89c62ab36 {
            get {
                return ResourceManager.GetString("4cb4593e-accd-4645-b1a2-acd89c62ab36", resourceCulture);
            }
        }

        internal static string _4cb4783c_a9e1_4810_baaa_e2f6c0237ecd {
            get {
                return ResourceManager.GetString("4cb4783c-a9e1-4810-baaa-e2f6c0237ecd", resourceCulture);
            }
        }

        internal static string _4cd364d6_dd1e_417d_ae9e_d3ce9c021d57 {
            get {
                return ResourceManager.GetString("4cd364d6-dd1e-417d-ae9e-d3ce9c021d57", resourceCulture);
            }
        }

        internal static string _4cd47f0e_1add_4aea_afb1_0c48178960d3 {
            get {
                return ResourceManager.GetString("4cd47f0e-1add-4aea-afb1-0c48178960d3", resourceCulture);
            }
        }

        internal static string _4cda0dbb_454c_44aa_8757_800a98919d64 {
            get {
                return ResourceManager.GetString("4cda0dbb-454c-44aa-8757-800a98919d64", resourceCulture);
            }
        }

        internal static string _4cdb418d_4531_4a63_934b_5c34135e2e86 {
            get {
                return ResourceManager.GetString("4cdb418d-4531-4a63-934b-5c34135e2e86", resourceCulture);
            }
        }

        internal static string _4ce9d307_0d00_4470_a048_5991adbaab83 {
            get {
                return ResourceManager.GetString("4ce9d307-0d00-4470-a048-5991adbaab83", resourceCulture);
            }
        }

        internal static string _4ceb032d_96aa_4fd7_adeb_f122ec007bea {
            get {
                return ResourceManager.GetString("4ceb032d-96aa-4fd7-adeb-f122ec007bea", resourceCulture);
            }
        }

        internal static string _4cec3a59_bef6_4c6d_95fb_7d1b49400bf0 {
            get {
                return ResourceManager.GetString("4cec3a59-bef6-4c6d-95fb-7d1b49400bf0", resourceCulture);
            }
        }

        internal static string _4cf851f4_de77_48ed_8d0b_b238faeb153f {
            get {
                return ResourceManager.GetString("4cf851f4-de77-48ed-8d0b-b238faeb153f", resourceCulture);
            }
        }

        internal static string _4d02a20e_d481_4632_abbf_a9ee95093e91 {
            get {
                return ResourceManager.GetString("4d02a20e-d481-4632-abbf-a9ee95093e91", resourceCulture);
            }
        }

        internal static string _4d09c0d5_689e_4538_96b7_d3cd70f03407 {
            get {
                return ResourceManager.GetString("4d09c0d5-689e-4538-96b7-d3cd70f03407", resourceCulture);
            }
        }

        internal static string _4d0e8534_0517_433b_9da5_86285514a9b5 {
            get {
                return ResourceManager.GetString("4d0e8534-0517-433b-9da5-86285514a9b5", resourceCulture);
            }
        }

        internal static string _4d191063_3508_48e7_83a4_a135a3b1a5cf {
            get {
                return ResourceManager.GetString("4d191063-3508-48e7-83a4-a135a3b1a5cf", resourceCulture);
            }
        }

        internal static string _4d23b5f0_f141_4bb0_b75e_680f7be47894 {
            get {
                return ResourceManager.GetString("4d23b5f0-f141-4bb0-b75e-680f7be47894", resourceCulture);
            }
        }

        internal static string _4d2543aa_7cd5_4d3e_84d2_78b120ee4cd5 {
            get {
                return ResourceManager.GetString("4d2543aa-7cd5-4d3e-84d2-78b120ee4cd5", resourceCulture);
            }
        }

        internal static string _4d28fafb_5cd0_4abd_b433_d665cf301925 {
            get {
                return ResourceManager.GetString("4d28fafb-5cd0-4abd-b433-d665cf301925", resourceCulture);
            }
        }

        internal static string _4d2cd9dd_194d_4ae1_ac57_a362cf6fad98 {
            get {
                return ResourceManager.GetString("4d2cd9dd-194d-4ae1-ac57-a362cf6fad98", resourceCulture);
            }
        }

        internal static string _4d33adfe_34f2_492a_8d40_4adc2926494f {
            get {
                return ResourceManager.GetString("4d33adfe-34f2-492a-8d40-4adc2926494f", resourceCulture);
            }
        }

        internal static string _4d3c4826_48f3_4593_b17f_d5ea1ec69090 {
            get {
                return ResourceManager.GetString("4d3c4826-48f3-4593-b17f-d5ea1ec69090", resourceCulture);
            }
        }

        internal static string _4d40a933_cc8d_48bb_a562_a60ff387dd17 {
            get {
                return ResourceManager.GetString("4d40a933-cc8d-48bb-a562-a60ff387dd17", resourceCulture);
            }
        }

        internal static string _4d4243c6_45dc_4700_8f89_63d7214c637d {
            get {
                return ResourceManager.GetString("4d4243c6-45dc-4700-8f89-63d7214c637d", resourceCulture);
            }
        }

        internal static string _4d42b436_cf0b_449f_b103_41c05bce4658 {
            get {
                return ResourceManager.GetString("4d42b436-cf0b-449f-b103-41c05bce4658", resourceCulture);
            }
        }

        internal static string _4d4564fd_3da5_49d3_b331_f41a17c283c3 {
            get {
                return ResourceManager.GetString("4d4564fd-3da5-49d3-b331-f41a17c283c3", resourceCulture);
            }
        }

        internal static string _4d4e62fb_f8bb_4ca8_9b21_a544c586a342 {
            get {
                return ResourceManager.GetString("4d4e62fb-f8bb-4ca8-9b21-a544c586a342", resourceCulture);
            }
        }

        internal static string _4d53875b_9445_4bf0_9319_2b00147b10bd {
            get {
                return ResourceManager.GetString("4d53875b-9445-4bf0-9319-2b00147b10bd", resourceCulture);
            }
        }

        internal static string _4d574681_f0fe_4f53_9846_f42cc1ebf32d {
            get {
                return ResourceManager.GetString("4d574681-f0fe-4f53-9846-f42cc1ebf32d", resourceCulture);
            }
        }

        internal static string _4d59fd94_6391_4cfb_89c2_2e0603f8919b {
            get {
                return ResourceManager.GetString("4d59fd94-6391-4cfb-89c2-2e0603f8919b", resourceCulture);
            }
        }

        internal static string _4d5aeee6_89bb_40e2_92bd_1fadc43c3ad5 {
            get {
                return ResourceManager.GetString("4d5aeee6-89bb-40e2-92bd-1fadc43c3ad5", resourceCulture);
            }
        }

        internal static string _4d5dcc0d_5868_43a0_8101_3de7ec8578c2 {
            get {
                return ResourceManager.GetString("4d5dcc0d-5868-43a0-8101-3de7ec8578c2", resourceCulture);
            }
        }

        internal static string _4d5fc04b_713b_48e5_b05e_e4dd9d627a62 {
            get {
                return ResourceManager.GetString("4d5fc04b-713b-48e5-b05e-e4dd9d627a62", resourceCulture);
            }
        }

        internal static string _4d68a201_99eb_47a4_9c97_db600fe06b64 {
            get {
                return ResourceManager.GetString("4d68a201-99eb-47a4-9c97-db600fe06b64", resourceCulture);
            }
        }

        internal static string _4d6a224b_31a8_42a8_b951_0cae4df0792a {
            get {
                return ResourceManager.GetString("4d6a224b-31a8-42a8-b951-0cae4df0792a", resourceCulture);
            }
        }

        internal static string _4d6c802a_b823_4ea2_ac0d_02a341a131d1 {
            get {
                return ResourceManager.GetString("4d6c802a-b823-4ea2-ac0d-02a341a131d1", resourceCulture);
            }
        }

        internal static string _4d79fce9_3813_4599_b9ac_7970c16ce7e3 {
            get {
                return ResourceManager.GetString("4d79fce9-3813-4599-b9ac-7970c16ce7e3", resourceCulture);
            }
        }

        internal static string _4d7a0269_c895_47db_8a5b_62fdca6e2d01 {
            get {
                return ResourceManager.GetString("4d7a0269-c895-47db-8a5b-62fdca6e2d01", resourceCulture);
            }
        }

        internal static string _4d7b5c9d_e8e5_4ff8_8b34_4802c9c4e592 {
            get {
                return ResourceManager.GetString("4d7b5c9d-e8e5-4ff8-8b34-4802c9c4e592", resourceCulture);
            }
        }

        internal static string _4d7f3ab1_1398_488b_bd0d_eeb8dc5487a4 {
            get {
                return ResourceManager.GetString("4d7f3ab1-1398-488b-bd0d-eeb8dc5487a4", resourceCulture);
            }
        }

        internal static string _4d8a3a54_62a5_44e3_ad08_d78c9edf1c30 {
            get {
                return ResourceManager.GetString("4d8a3a54-62a5-44e3-ad08-d78c9edf1c30", resourceCulture);
            }
        }

        internal static string _4d8ebdeb_6711_46cb_a3df_ecf0f18b3f64 {
            get {
                return ResourceManager.GetString("4d8ebdeb-6711-46cb-a3df-ecf0f18b3f64", resourceCulture);
            }
        }

        internal static string _4d9117c2_6691_4c99_a250_c8cf5abdeedd {
            get {
                return ResourceManager.GetString("4d9117c2-6691-4c99-a250-c8cf5abdeedd", resourceCulture);
            }
        }

        internal static string _4d9e4a76_e7be_4449_9a50_880df02d2289 {
            get {
                return ResourceManager.GetString("4d9e4a76-e7be-4449-9a50-880df02d2289", resourceCulture);
            }
        }

        internal static string _4d9f23cd_0d59_40bb_9ead_ded2c633ec19 {
            get {
                return ResourceManager.GetString("4d9f23cd-0d59-40bb-9ead-ded2c633ec19", resourceCulture);
            }
        }

        internal static string _4da3becd_4b46_4817_9949_b7adb982f348 {
            get {
                return ResourceManager.GetString("4da3becd-4b46-4817-9949-b7adb982f348", resourceCulture);
            }
        }

        internal static string _4da5a9dd_7bbf_4df2_b1e5_4d1c0bf2d7fc {
            get {
                return ResourceManager.GetString("4da5a9dd-7bbf-4df2-b1e5-4d1c0bf2d7fc", resourceCulture);
            }
        }

        internal static string _4daa6fcf_90ed_4f24_85ca_4ed5e309189d {
            get {
                return ResourceManager.GetString("4daa6fcf-90ed-4f24-85ca-4ed5e309189d", resourceCulture);
            }
        }

        internal static string _4daaa3fc_867a_400c_9b76_bac77ac1269d {
            get {
                return ResourceManager.GetString("4daaa3fc-867a-400c-9b76-bac77ac1269d", resourceCulture);
            }
        }

        internal static string _4db3083e_49fb_40d0_b1f9_d2d519fafd85 {
            get {
                return ResourceManager.GetString("4db3083e-49fb-40d0-b1f9-d2d519fafd85", resourceCulture);
            }
        }

        internal static string _4db55b6d_a6fa_4d3c_9c67_3ef868186b67 {
            get {
                return ResourceManager.GetString("4db55b6d-a6fa-4d3c-9c67-3ef868186b67", resourceCulture);
            }
        }

        internal static string _4db5d5ff_7c4d_4410_8bcd_e5e723a4cf2e {
            get {
                return ResourceManager.GetString("4db5d5ff-7c4d-4410-8bcd-e5e723a4cf2e", resourceCulture);
            }
        }

        internal static string _4db7fd76_84d5_4ca5_9f9a_711cbd2d20f6 {
            get {
                return ResourceManager.GetString("4db7fd76-84d5-4ca5-9f9a-711cbd2d20f6", resourceCulture);
            }
        }

        internal static string _4dbfa729_886a_4098_8f8f_78c9fdb2c9da {
            get {
                return ResourceManager.GetString("4dbfa729-886a-4098-8f8f-78c9fdb2c9da", resourceCulture);
            }
        }

        internal static string _4dc30d09_0e33_4a8d_926d_83e3ab7e7f52 {
            get {
                return ResourceManager.GetString("4dc30d09-0e33-4a8d-926d-83e3ab7e7f52", resourceCulture);
            }
        }

        internal static string _4dc6c271_9cca_41b9_bd6b_31ea3beffecd {
            get {
                return ResourceManager.GetString("4dc6c271-9cca-41b9-bd6b-31ea3beffecd", resourceCulture);
            }
        }

        internal static string _4dc81165_05a9_4ed2_9245_610f5c8216dd {
            get {
                return ResourceManager.GetString("4dc81165-05a9-4ed2-9245-610f5c8216dd", resourceCulture);
            }
        }

        internal static string _4de653a4_8e70_429a_8ce3_cd920ee07406 {
            get {
                return ResourceManager.GetString("4de653a4-8e70-429a-8ce3-cd920ee07406", resourceCulture);
            }
        }

        internal static string _4de7597f_d756_4b78_9242_1cacff1e5aa6 {
            get {
                return ResourceManager.GetString("4de7597f-d756-4b78-9242-1cacff1e5aa6", resourceCulture);
            }
        }

        internal static string _4df0a25a_6e88_43cd_a890_2e2f632f8e7e {
            get {
                return ResourceManager.GetString("4df0a25a-6e88-43cd-a890-2e2f632f8e7e", resourceCulture);
            }
        }

        internal static string _4df1670f_d301_45bc_b2d6_7f8691b2c3c8 {
            get {
                return ResourceManager.GetString("4df1670f-d301-45bc-b2d6-7f8691b2c3c8", resourceCulture);
            }
        }

        internal static string _4df2a5b4_6484_482a_9603_de0fe6b2b87d {
            get {
                return ResourceManager.GetString("4df2a5b4-6484-482a-9603-de0fe6b2b87d", resourceCulture);
            }
        }

        internal static string _4df6a0e3_d6dc_4283_8175_0777b347dfe9 {
            get {
                return ResourceManager.GetString("4df6a0e3-d6dc-4283-8175-0777b347dfe9", resourceCulture);
            }
        }

        internal static string _4df7553b_9564_490d_8312_e54248c0815d {
            get {
                return ResourceManager.GetString("4df7553b-9564-490d-8312-e54248c0815d", resourceCulture);
            }
        }

        internal static string _4df78ba4_ca8e_4419_9242_5d978c405ff4 {
            get {
                return ResourceManager.GetString("4df78ba4-ca8e-4419-9242-5d978c405ff4", resourceCulture);
            }
        }

        internal static string _4df92dde_93e7_47c3_bdd5_bfe16a702b37 {
            get {
                return ResourceManager.GetString("4df92dde-93e7-47c3-bdd5-bfe16a702b37", resourceCulture);
            }
        }

        internal static string _4dfe5bd5_980f_49d6_b718_f618cfbf4573 {
            get {
                return ResourceManager.GetString("4dfe5bd5-980f-49d6-b718-f618cfbf4573", resourceCulture);
            }
        }

        internal static string _4dfee0b6_2292_432b_a8e6_32f959c32d68 {
            get {
                return ResourceManager.GetString("4dfee0b6-2292-432b-a8e6-32f959c32d68", resourceCulture);
            }
        }

        internal static string _4dff29cb_1ba9_4e42_970d_609e8995d636 {
            get {
                return ResourceManager.GetString("4dff29cb-1ba9-4e42-970d-609e8995d636", resourceCulture);
            }
        }

        internal static string _4e0a75f4_aa7b_4d58_9724_3c16182d02e6 {
            get {
                return ResourceManager.GetString("4e0a75f4-aa7b-4d58-9724-3c16182d02e6", resourceCulture);
            }
        }

        internal static string _4e0cc78c_66f8_4fed_adaf_3da383e06e78 {
            get {
                return ResourceManager.GetString("4e0cc78c-66f8-4fed-adaf-3da383e06e78", resourceCulture);
            }
        }

        internal static string _4e0f0cda_e383_4763_a624_1e1f642462f6 {
            get {
                return ResourceManager.GetString("4e0f0cda-e383-4763-a624-1e1f642462f6", resourceCulture);
            }
        }

        internal static string _4e13af7c_fd70_4e2f_ad49_d1e8b5175f9f {
            get {
                return ResourceManager.GetString("4e13af7c-fd70-4e2f-ad49-d1e8b5175f9f", resourceCulture);
            }
        }

        internal static string _4e1da331_d081_46ec_9634_c7400a808100 {
            get {
                return ResourceManager.GetString("4e1da331-d081-46ec-9634-c7400a808100", resourceCulture);
            }
        }

        internal static string _4e2cc143_c227_4fd2_9b9c_6d8b86da023a {
            get {
                return ResourceManager.GetString("4e2cc143-c227-4fd2-9b9c-6d8b86da023a", resourceCulture);
            }
        }

        internal static string _4e2d9546_9c89_41dd_8524_7533b2a87ca1 {
            get {
                return ResourceManager.GetString("4e2d9546-9c89-41dd-8524-7533b2a87ca1", resourceCulture);
            }
        }

        internal static string _4e2eadb1_cf35_4451_b360_58968b29d238 {
            get {
                return ResourceManager.GetString("4e2eadb1-cf35-4451-b360-58968b29d238", resourceCulture);
            }
        }

        internal static string _4e3455eb_ae65_4058_a294_6674b2fec94b {
            get {
                return ResourceManager.GetString("4e3455eb-ae65-4058-a294-6674b2fec94b", resourceCulture);
            }
        }

        internal static string _4e35ff49_0567_465b_b824_71d93ba45384 {
            get {
                return ResourceManager.GetString("4e35ff49-0567-465b-b824-71d93ba45384", resourceCulture);
            }
        }

        internal static string _4e4b8c8f_52d2_4100_9838_d48a2357ab3f {
            get {
                return ResourceManager.GetString("4e4b8c8f-52d2-4100-9838-d48a2357ab3f", resourceCulture);
            }
        }

        internal static string _4e4bc4c7_dbf6_45af_821a_56d43d925f5f {
            get {
                return ResourceManager.GetString("4e4bc4c7-dbf6-45af-821a-56d43d925f5f", resourceCulture);
            }
        }

        internal static string _4e600e1b_da3d_4f07_93b4_8760fc6a7f06 {
            get {
                return ResourceManager.GetString("4e600e1b-da3d-4f07-93b4-8760fc6a7f06", resourceCulture);
            }
        }

        internal static string _4e7b6bb1_0bc5_42c8_b22d_d0694addece0 {
            get {
                return ResourceManager.GetString("4e7b6bb1-0bc5-42c8-b22d-d0694addece0", resourceCulture);
            }
        }

        internal static string _4e85ad7a_6820_4401_85b7_2e4d74156f40 {
            get {
                return ResourceManager.GetString("4e85ad7a-6820-4401-85b7-2e4d74156f40", resourceCulture);
            }
        }

        internal static string _4e956de9_aada_41a9_b88a_76e028fadbf1 {
            get {
                return ResourceManager.GetString("4e956de9-aada-41a9-b88a-76e028fadbf1", resourceCulture);
            }
        }

        internal static string _4e9738f3_7ece_41d0_8470_9e07eff32db3 {
            get {
                return ResourceManager.GetString("4e9738f3-7ece-41d0-8470-9e07eff32db3", resourceCulture);
            }
        }

        internal static string _4e99089c_479b_43c9_ad61_e877750ff329 {
            get {
                return ResourceManager.GetString("4e99089c-479b-43c9-ad61-e877750ff329", resourceCulture);
            }
        }

        internal static string _4e9c16dd_9fa4_411e_8af8_20bd623b1f4c {
            get {
                return ResourceManager.GetString("4e9c16dd-9fa4-411e-8af8-20bd623b1f4c", resourceCulture);
            }
        }

        internal static string _4e9f973c_37d0_41ff_978a_d3682d16ee85 {
            get {
                return ResourceManager.GetString("4e9f973c-37d0-41ff-978a-d3682d16ee85", resourceCulture);
            }
        }

        internal static string _4ea08f32_fa92_48fa_8856_7a36ba67b66a {
            get {
                return ResourceManager.GetString("4ea08f32-fa92-48fa-8856-7a36ba67b66a", resourceCulture);
            }
        }

        internal static string _4ea2b7ce_3614_49cd_9b25_9b4f9dc2ac05 {
            get {
                return ResourceManager.GetString("4ea2b7ce-3614-49cd-9b25-9b4f9dc2ac05", resourceCulture);
            }
        }

        internal static string _4eabf1be_d892_4bcb_95c6_c286121013fb {
            get {
                return ResourceManager.GetString("4eabf1be-d892-4bcb-95c6-c286121013fb", resourceCulture);
            }
        }

        internal static string _4eaef908_3044_4829_9338_4e1ed7f26ff2 {
            get {
                return ResourceManager.GetString("4eaef908-3044-4829-9338-4e1ed7f26ff2", resourceCulture);
            }
        }

        internal static string _4eafa65e_e29d_470a_89f7_35dbe8abd527 {
            get {
                return ResourceManager.GetString("4eafa65e-e29d-470a-89f7-35dbe8abd527", resourceCulture);
            }
        }

        internal static string _4eb138a5_159d_404c_b5bc_8c31ce63ee42 {
            get {
                return ResourceManager.GetString("4eb138a5-159d-404c-b5bc-8c31ce63ee42", resourceCulture);
            }
        }

        internal static string _4ebf5cd1_fd61_4465_a0dc_79724dff634b {
            get {
                return ResourceManager.GetString("4ebf5cd1-fd61-4465-a0dc-79724dff634b", resourceCulture);
            }
        }

        internal static string _4ec3bfc2_fdec_48ad_98d4_6f298ac4c24b {
            get {
                return ResourceManager.GetString("4ec3bfc2-fdec-48ad-98d4-6f298ac4c24b", resourceCulture);
            }
        }

        internal static string _4ec6b360_dd75_4f77_87bd_9ea52e627cd6 {
            get {
                return ResourceManager.GetString("4ec6b360-dd75-4f77-87bd-9ea52e627cd6", resourceCulture);
            }
        }

        internal static string _4ecd4944_2130_47d2_957b_582939b16575 {
            get {
                return ResourceManager.GetString("4ecd4944-2130-47d2-957b-582939b16575", resourceCulture);
            }
        }

        internal static string _4ecd9ca5_6ae5_4f4b_9f71_cd91328622e2 {
            get {
                return ResourceManager.GetString("4ecd9ca5-6ae5-4f4b-9f71-cd91328622e2", resourceCulture);
            }
        }

        internal static string _4ed1b678_1a36_4b48_9577_3323a94effc8 {
            get {
                return ResourceManager.GetString("4ed1b678-1a36-4b48-9577-3323a94effc8", resourceCulture);
            }
        }

        internal static string _4edea957_c1a5_49e5_8fcb_89d1357da940 {
            get {
                return ResourceManager.GetString("4edea957-c1a5-49e5-8fcb-89d1357da940", resourceCulture);
            }
        }

        internal static string _4ee2231e_4ac1_4a9c_b241_a733f6a0f872 {
            get {
                return ResourceManager.GetString("4ee2231e-4ac1-4a9c-b241-a733f6a0f872", resourceCulture);
            }
        }

        internal static string _4ee439e9_adcb_463d_bce8_1ae895729505 {
            get {
                return ResourceManager.GetString("4ee439e9-adcb-463d-bce8-1ae895729505", resourceCulture);
            }
        }

        internal static string _4ee767a1_b118_4df7_a028_c28a179d83f5 {
            get {
                return ResourceManager.GetString("4ee767a1-b118-4df7-a028-c28a179d83f5", resourceCulture);
            }
        }

        internal static string _4ef11946_cdca_4319_b4e2_df3d9df8b6c7 {
            get {
                return ResourceManager.GetString("4ef11946-cdca-4319-b4e2-df3d9df8b6c7", resourceCulture);
            }
        }

        internal static string _4ef36376_0169_4628_9f15_bb9d424387b4 {
            get {
                return ResourceManager.GetString("4ef36376-0169-4628-9f15-bb9d424387b4", resourceCulture);
            }
        }

        internal static string _4ef7d1a8_abfd_42b6_b68f_2e8408e6344e {
            get {
                return ResourceManager.GetString("4ef7d1a8-abfd-42b6-b68f-2e8408e6344e", resourceCulture);
            }
        }

        internal static string _4f00b454_2eba_4b43_89b2_c9abb8cf6ece {
            get {
                return ResourceManager.GetString("4f00b454-2eba-4b43-89b2-c9abb8cf6ece", resourceCulture);
            }
        }

        internal static string _4f00b49a_4b1d_4d0b_91c8_a2a14b7a644d {
            get {
                return ResourceManager.GetString("4f00b49a-4b1d-4d0b-91c8-a2a14b7a644d", resourceCulture);
            }
        }

        internal static string _4f014c4f_4a2b_4391_9474_d0c20afedfed {
            get {
                return ResourceManager.GetString("4f014c4f-4a2b-4391-9474-d0c20afedfed", resourceCulture);
            }
        }

        internal static string _4f14a24a_f327_4e0b_be32_f3d7c111924d {
            get {
                return ResourceManager.GetString("4f14a24a-f327-4e0b-be32-f3d7c111924d", resourceCulture);
            }
        }

        internal static string _4f15a361_9559_4fc0_986d_a030b367c8df {
            get {
                return ResourceManager.GetString("4f15a361-9559-4fc0-986d-a030b367c8df", resourceCulture);
            }
        }

        internal static string _4f15b9b8_14d8_4666_b520_33cb170cd449 {
            get {
                return ResourceManager.GetString("4f15b9b8-14d8-4666-b520-33cb170cd449", resourceCulture);
            }
        }

        internal static string _4f1724d5_fe79_4903_a422_e3813baf1f21 {
            get {
                return ResourceManager.GetString("4f1724d5-fe79-4903-a422-e3813baf1f21", resourceCulture);
            }
        }

        internal static string _4f197773_d8c0_4e6d_b1ea_608c6e9bf908 {
            get {
                return ResourceManager.GetString("4f197773-d8c0-4e6d-b1ea-608c6e9bf908", resourceCulture);
            }
        }

        internal static string _4f1f3f62_4db8_468b_93bd_2f2457875c3c {
            get {
                return ResourceManager.GetString("4f1f3f62-4db8-468b-93bd-2f2457875c3c", resourceCulture);
            }
        }

        internal static string _4f24e8c0_b5b7_4a18_8477_2377d3de8669 {
            get {
                return ResourceManager.GetString("4f24e8c0-b5b7-4a18-8477-2377d3de8669", resourceCulture);
            }
        }

        internal static string _4f353247_b5e5_49f3_84ab_ca94a634dc9e {
            get {
                return ResourceManager.GetString("4f353247-b5e5-49f3-84ab-ca94a634dc9e", resourceCulture);
            }
        }

        internal static string _4f3bb27e_f5d8_4410_9ee3_0a69f0468f95 {
            get {
                return ResourceManager.GetString("4f3bb27e-f5d8-4410-9ee3-0a69f0468f95", resourceCulture);
            }
        }

        internal static string _4f430bc4_d3a0_454c_8389_c031181d7bdb {
            get {
                return ResourceManager.GetString("4f430bc4-d3a0-454c-8389-c031181d7bdb", resourceCulture);
            }
        }

        internal static string _4f475b08_94aa_4352_8f8a_73175e280bca {
            get {
                return ResourceManager.GetString("4f475b08-94aa-4352-8f8a-73175e280bca", resourceCulture);
            }
        }

        internal static string _4f488a12_c64c_430a_9005_c044fd6b97af {
            get {
                return ResourceManager.GetString("4f488a12-c64c-430a-9005-c044fd6b97af", resourceCulture);
            }
        }

        internal static string _4f4947ba_4312_4e05_89bb_50913947e7cb {
            get {
                return ResourceManager.GetString("4f4947ba-4312-4e05-89bb-50913947e7cb", resourceCulture);
            }
        }

        internal static string _4f54f676_d01f_46e3_9f2b_4f3b1f5e3b4a {
            get {
                return ResourceManager.GetString("4f54f676-d01f-46e3-9f2b-4f3b1f5e3b4a", resourceCulture);
            }
        }

        internal static string _4f56b398_138e_409b_8940_e5bfb1a22ca2 {
            get {
                return ResourceManager.GetString("4f56b398-138e-409b-8940-e5bfb1a22ca2", resourceCulture);
            }
        }
    }
}
