namespace Solvorio.AccessControl {
    internal partial class AlsanoUID {
        
        /// <summary>
        ///   Looks up a localized string similar to 0a177b7b-58f2-40ca-bacb-5266d05d722a.
        /// </summary>
        internal static string _0a177b7b_58f2_40ca_bacb_5266d05d722a {
            // Nothing is cached in the property itself. Every read goes back through
            // ResourceManager, so a change to resourceCulture between two reads can yield
            // different text for the same property.
            get {
                // The key passed here must match the resource entry name character for character,
                // hyphens included. The property name cannot carry it as is, because a C#
                // identifier may not start with a digit or contain a hyphen. So the name gets a
                // leading underscore and each hyphen becomes an underscore:
                // "0a177b7b-58f2-40ca-bacb-5266d05d722a" becomes
                // "_0a177b7b_58f2_40ca_bacb_5266d05d722a". Renaming the property is safe for
                // lookups, but editing this literal is not.
                return ResourceManager.GetString("0a177b7b-58f2-40ca-bacb-5266d05d722a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a1a0486-6503-4509-b71f-9c7d4aa49e97.
        /// </summary>
        internal static string _0a1a0486_6503_4509_b71f_9c7d4aa49e97 {
            get {
                // When resourceCulture is null, ResourceManager uses the current thread's UI
                // culture. The result then depends on the calling thread, not on a setting shared
                // by the class.
                return ResourceManager.GetString("0a1a0486-6503-4509-b71f-9c7d4aa49e97", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a1f4a44-2796-480d-8232-7ebd020588ec.
        /// </summary>
        internal static string _0a1f4a44_2796_480d_8232_7ebd020588ec {
            get {
                // Culture fallback runs from the specific culture to its parent and finally to the
                // neutral resources. A key missing from a satellite assembly still resolves if the
                // neutral table has it.
                return ResourceManager.GetString("0a1f4a44-2796-480d-8232-7ebd020588ec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a26c3dc-8eea-4690-96ff-96bc829b9105.
        /// </summary>
        internal static string _0a26c3dc_8eea_4690_96ff_96bc829b9105 {
            get {
                // Key lookup in ResourceManager is case-sensitive by default. A key stored with
                // upper-case hex digits would not be found by this lower-case literal.
                return ResourceManager.GetString("0a26c3dc-8eea-4690-96ff-96bc829b9105", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a35cd18-1a12-4c2a-a4f3-0d0b0d76d297.
        /// </summary>
        internal static string _0a35cd18_1a12_4c2a_a4f3_0d0b0d76d297 {
            get {
                // The property and the key must stay paired. If the resource entry is removed
                // while this accessor remains, the code still compiles and the value silently
                // becomes null at run time.
                return ResourceManager.GetString("0a35cd18-1a12-4c2a-a4f3-0d0b0d76d297", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a390291-51fa-4410-9545-22422243e289.
        /// </summary>
        internal static string _0a390291_51fa_4410_9545_22422243e289 {
            get {
                // Reads on the shared ResourceManager may come from several threads, because the
                // property is static and keeps no state of its own.
                return ResourceManager.GetString("0a390291-51fa-4410-9545-22422243e289", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a3f5791-6433-40cb-9de8-8b2e2810701e.
        /// </summary>
        internal static string _0a3f5791_6433_40cb_9de8_8b2e2810701e {
            get {
                // An empty string stored under this key comes back as an empty string, not null.
                // Only an absent key gives null.
                return ResourceManager.GetString("0a3f5791-6433-40cb-9de8-8b2e2810701e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a4340de-104a-4870-8493-015a0816bfd3.
        /// </summary>
        internal static string _0a4340de_104a_4870_8493_015a0816bfd3 {
            get {
                // A non-string value stored under this key makes GetString throw
                // InvalidOperationException instead of returning. The entry must hold text.
                return ResourceManager.GetString("0a4340de-104a-4870-8493-015a0816bfd3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a4714fd-f1ce-40b6-9637-3d21480c6ac0.
        /// </summary>
        internal static string _0a4714fd_f1ce_40b6_9637_3d21480c6ac0 {
            get {
                // Resource keys within one table must be unique. A duplicate name in the source
                // table breaks resource compilation rather than choosing one value.
                return ResourceManager.GetString("0a4714fd-f1ce-40b6-9637-3d21480c6ac0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a487812-1595-49ab-b583-97490248484b.
        /// </summary>
        internal static string _0a487812_1595_49ab_b583_97490248484b {
            get {
                // The literal duplicates the identifier with hyphens restored, for example
                // "_0a487812_1595_49ab_b583_97490248484b" pairs with
                // "0a487812-1595-49ab-b583-97490248484b". Keep the two in step when adding entries
                // by hand.
                return ResourceManager.GetString("0a487812-1595-49ab-b583-97490248484b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a507a6b-18d1-45b1-846e-453d624e7f08.
        /// </summary>
        internal static string _0a507a6b_18d1_45b1_846e_453d624e7f08 {
            get {
                // The first read of any property may load satellite assemblies for the active
                // culture. Later reads reuse what ResourceManager has already loaded.
                return ResourceManager.GetString("0a507a6b-18d1-45b1-846e-453d624e7f08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a54b76b-ba8d-44e8-86dc-39dd6087508b.
        /// </summary>
        internal static string _0a54b76b_ba8d_44e8_86dc_39dd6087508b {
            get {
                // A missing satellite assembly for a culture does not throw here. Lookup falls
                // back to the neutral resources.
                return ResourceManager.GetString("0a54b76b-ba8d-44e8-86dc-39dd6087508b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a62cb29-5603-4cd0-a5b3-8120c51acc8d.
        /// </summary>
        internal static string _0a62cb29_5603_4cd0_a5b3_8120c51acc8d {
            get {
                // Like every accessor in this class, this returns the value for resourceCulture at
                // the moment of the call, not at class load.
                return ResourceManager.GetString("0a62cb29-5603-4cd0-a5b3-8120c51acc8d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a6606e0-0400-4f9e-b807-502ba4e449b0.
        /// </summary>
        internal static string _0a6606e0_0400_4f9e_b807_502ba4e449b0 {
            get {
                // The property is internal, so only code in the same assembly can reach it.
                return ResourceManager.GetString("0a6606e0-0400-4f9e-b807-502ba4e449b0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a66564b-6e01-4d1b-b959-b5425fb9a639.
        /// </summary>
        internal static string _0a66564b_6e01_4d1b_b959_b5425fb9a639 {
            get {
                // Properties follow the sorted order of the keys. Placing new entries in that
                // order keeps the file consistent with the resource table.
                return ResourceManager.GetString("0a66564b-6e01-4d1b-b959-b5425fb9a639", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a6798a8-304b-4f04-a9c3-3013bb516deb.
        /// </summary>
        internal static string _0a6798a8_304b_4f04_a9c3_3013bb516deb {
            get {
                // If the neutral resources for the base name cannot be found at all, GetString
                // throws MissingManifestResourceException rather than returning null.
                return ResourceManager.GetString("0a6798a8-304b-4f04-a9c3-3013bb516deb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a6b635d-ce40-4f03-8bcc-de12c326eaf3.
        /// </summary>
        internal static string _0a6b635d_ce40_4f03_8bcc_de12c326eaf3 {
            get {
                // The key holds only lower-case hex digits and hyphens in the 8-4-4-4-12 grouping.
                // Keep that form when adding keys so the underscore mapping stays one to one.
                return ResourceManager.GetString("0a6b635d-ce40-4f03-8bcc-de12c326eaf3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a74874e-4abf-489e-a0aa-911ce6ee4fcc.
        /// </summary>
        internal static string _0a74874e_4abf_489e_a0aa_911ce6ee4fcc {
            get {
                // Two keys that differ only by hyphen position would map to the same identifier
                // after hyphens become underscores. The fixed 8-4-4-4-12 grouping rules this out.
                return ResourceManager.GetString("0a74874e-4abf-489e-a0aa-911ce6ee4fcc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a75c9e0-0521-464a-b03f-33f9d52a3691.
        /// </summary>
        internal static string _0a75c9e0_0521_464a_b03f_33f9d52a3691 {
            get {
                // No trimming or normalisation is applied to the returned text. Whitespace stored
                // in the entry reaches the caller unchanged.
                return ResourceManager.GetString("0a75c9e0-0521-464a-b03f-33f9d52a3691", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a77ee6c-076c-49b6-b6c4-e8b3844f225a.
        /// </summary>
        internal static string _0a77ee6c_076c_49b6_b6c4_e8b3844f225a {
            get {
                // The returned string is immutable, so callers cannot alter the stored entry
                // through it.
                return ResourceManager.GetString("0a77ee6c-076c-49b6-b6c4-e8b3844f225a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a7cb83e-2e14-4cac-b34f-0f7517d8d8a4.
        /// </summary>
        internal static string _0a7cb83e_2e14_4cac_b34f_0f7517d8d8a4 {
            get {
                // Here too, a null result means the key is absent for every culture in the
                // fallback chain.
                return ResourceManager.GetString("0a7cb83e-2e14-4cac-b34f-0f7517d8d8a4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a7e1ed6-a455-4933-87b5-fd584affa86d.
        /// </summary>
        internal static string _0a7e1ed6_a455_4933_87b5_fd584affa86d {
            get {
                // Pass the literal key, not the property name, if these entries are ever looked up
                // dynamically through ResourceManager.
                return ResourceManager.GetString("0a7e1ed6-a455-4933-87b5-fd584affa86d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a83e944-0376-40a0-9f40-a7f0057adcf5.
        /// </summary>
        internal static string _0a83e944_0376_40a0_9f40_a7f0057adcf5 {
            get {
                // The accessor adds no validation. Any checks on the content belong to the caller.
                return ResourceManager.GetString("0a83e944-0376-40a0-9f40-a7f0057adcf5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a882270-87ba-4ad2-8952-6a4363898289.
        /// </summary>
        internal static string _0a882270_87ba_4ad2_8952_6a4363898289 {
            get {
                // Setting resourceCulture to a culture with no satellite assembly still works,
                // because lookup uses the neutral value.
                return ResourceManager.GetString("0a882270-87ba-4ad2-8952-6a4363898289", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a88a405-e67a-40ab-988a-0b0edfd64fce.
        /// </summary>
        internal static string _0a88a405_e67a_40ab_988a_0b0edfd64fce {
            get {
                // The value is not a compile-time constant, so it cannot be used where a constant
                // expression is required, such as attribute arguments or switch labels.
                return ResourceManager.GetString("0a88a405-e67a-40ab-988a-0b0edfd64fce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a97b797-8a98-4508-9ea2-cb7d6078fd82.
        /// </summary>
        internal static string _0a97b797_8a98_4508_9ea2_cb7d6078fd82 {
            get {
                // A property reference that fails to compile after a rename points to a caller
                // that must change. The resource key itself is unaffected by the rename.
                return ResourceManager.GetString("0a97b797-8a98-4508-9ea2-cb7d6078fd82", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0a9faaa1-8ced-4aa0-b4ff-032833201d21.
        /// </summary>
        internal static string _0a9faaa1_8ced_4aa0_b4ff_032833201d21 {
            get {
                // This accessor, like the rest, performs exactly one GetString call with no side
                // effects beyond ResourceManager's own loading.
                return ResourceManager.GetString("0a9faaa1-8ced-4aa0-b4ff-032833201d21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0aa42884-b1db-4851-beaf-acd844e2fc1b.
        /// </summary>
        internal static string _0aa42884_b1db_4851_beaf_acd844e2fc1b {
            get {
                // The result is culture-specific, so comparing it against hard-coded text gives
                // different outcomes under different UI cultures.
                return ResourceManager.GetString("0aa42884-b1db-4851-beaf-acd844e2fc1b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0aa4c10d-2a8d-4f31-ab72-2a39dff9816f.
        /// </summary>
        internal static string _0aa4c10d_2a8d_4f31_ab72_2a39dff9816f {
            get {
                // The same key in a satellite table overrides the neutral value only for that
                // culture and its child cultures.
                return ResourceManager.GetString("0aa4c10d-2a8d-4f31-ab72-2a39dff9816f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0aa52f0c-ac7e-4fe1-94fb-837a88800a29.
        /// </summary>
        internal static string _0aa52f0c_ac7e_4fe1_94fb_837a88800a29 {
            get {
                // A lookup miss costs a walk of the whole fallback chain. Frequent reads of a
                // missing key are slower than hits.
                return ResourceManager.GetString("0aa52f0c-ac7e-4fe1-94fb-837a88800a29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0aa53257-5813-4be8-a0bd-096fc4f4e9fd.
        /// </summary>
        internal static string _0aa53257_5813_4be8_a0bd_096fc4f4e9fd {
            get {
                // Removing this property does not remove the entry from the embedded table. The
                // two are maintained separately.
                return ResourceManager.GetString("0aa53257-5813-4be8-a0bd-096fc4f4e9fd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ab1bca1-d60a-430e-9b5a-16ae5a3a1069.
        /// </summary>
        internal static string _0ab1bca1_d60a_430e_9b5a_16ae5a3a1069 {
            get {
                // Only the key literal ties this accessor to its entry. The doc comment above
                // plays no part in lookup.
                return ResourceManager.GetString("0ab1bca1-d60a-430e-9b5a-16ae5a3a1069", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ab6adf1-3208-483e-a0a3-ef569ec3f527.
        /// </summary>
        internal static string _0ab6adf1_3208_483e_a0a3_ef569ec3f527 {
            get {
                // If resourceCulture is set to the invariant culture, only the neutral resources
                // are consulted for this key.
                return ResourceManager.GetString("0ab6adf1-3208-483e-a0a3-ef569ec3f527", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0abb540b-7da0-4751-a245-f08a73e6aaca.
        /// </summary>
        internal static string _0abb540b_7da0_4751_a245_f08a73e6aaca {
            get {
                // Every property in this class keeps the same one-line shape, a GetString call
                // with the literal key and resourceCulture. Keeping new accessors identical avoids
                // surprises.
                return ResourceManager.GetString("0abb540b-7da0-4751-a245-f08a73e6aaca", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0abd6cbc-1220-49b9-9482-c3e3409586bb.
        /// </summary>
        internal static string _0abd6cbc_1220_49b9_9482_c3e3409586bb {
            get {
                // The returned text may contain format placeholders. Any formatting with arguments
                // is done by the caller, not here.
                return ResourceManager.GetString("0abd6cbc-1220-49b9-9482-c3e3409586bb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ac6f215-9565-40ef-a86f-6e129b3b23ac.
        /// </summary>
        internal static string _0ac6f215_9565_40ef_a86f_6e129b3b23ac {
            get {
                // Returning null is the only signal of a missing entry. No exception or log entry
                // is produced.
                return ResourceManager.GetString("0ac6f215-9565-40ef-a86f-6e129b3b23ac", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0acea0e8-d320-46c7-9dd9-467eece5f42d.
        /// </summary>
        internal static string _0acea0e8_d320_46c7_9dd9_467eece5f42d {
            get {
                // Both the key literal and resourceCulture are evaluated on each read.
                return ResourceManager.GetString("0acea0e8-d320-46c7-9dd9-467eece5f42d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ad8d58c-8b56-4c29-9d4b-86b1c55484a9.
        /// </summary>
        internal static string _0ad8d58c_8b56_4c29_9d4b_86b1c55484a9 {
            get {
                // Because the class is partial, other parts may add members. This accessor depends
                // only on ResourceManager and resourceCulture.
                return ResourceManager.GetString("0ad8d58c-8b56-4c29-9d4b-86b1c55484a9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ad94143-cb64-46b6-9b6a-d0992b25e9f9.
        /// </summary>
        internal static string _0ad94143_cb64_46b6_9b6a_d0992b25e9f9 {
            get {
                // The literal's underscore-free form is what the resource table indexes, for
                // example "0ad94143-cb64-46b6-9b6a-d0992b25e9f9".
                return ResourceManager.GetString("0ad94143-cb64-46b6-9b6a-d0992b25e9f9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ada6822-77a3-4cad-8022-2be97a4e53e6.
        /// </summary>
        internal static string _0ada6822_77a3_4cad_8022_2be97a4e53e6 {
            get {
                // Callers that need a non-null value must supply their own default when this
                // returns null.
                return ResourceManager.GetString("0ada6822-77a3-4cad-8022-2be97a4e53e6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0aded886-82b8-46cb-9647-915c9027ea7e.
        /// </summary>
        internal static string _0aded886_82b8_46cb_9647_915c9027ea7e {
            get {
                // Values for different cultures may differ in length and content, so avoid layout
                // that assumes a fixed length.
                return ResourceManager.GetString("0aded886-82b8-46cb-9647-915c9027ea7e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0af4aa72-9cf0-4283-86b2-1e2ebc705a9d.
        /// </summary>
        internal static string _0af4aa72_9cf0_4283_86b2_1e2ebc705a9d {
            get {
                // Adding a culture needs no change here. Supplying a satellite table with the same
                // keys is enough.
                return ResourceManager.GetString("0af4aa72-9cf0-4283-86b2-1e2ebc705a9d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0af63ee4-b259-4023-944f-8a41fc595d2a.
        /// </summary>
        internal static string _0af63ee4_b259_4023_944f_8a41fc595d2a {
            get {
                // A key added to a satellite table but absent from the neutral table resolves only
                // under that culture and its children.
                return ResourceManager.GetString("0af63ee4-b259-4023-944f-8a41fc595d2a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0af72f05-d7ee-4592-9359-56901170264b.
        /// </summary>
        internal static string _0af72f05_d7ee_4592_9359_56901170264b {
            get {
                // The call is synchronous and may block briefly on the first load of a satellite
                // assembly.
                return ResourceManager.GetString("0af72f05-d7ee-4592-9359-56901170264b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0afca293-7166-419a-9703-21bb633bd019.
        /// </summary>
        internal static string _0afca293_7166_419a_9703_21bb633bd019 {
            get {
                // This property takes no parameters. Choosing a culture is done only through
                // resourceCulture or the thread's UI culture.
                return ResourceManager.GetString("0afca293-7166-419a-9703-21bb633bd019", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0afea7a2-7215-423b-883f-a74f9bffbcf4.
        /// </summary>
        internal static string _0afea7a2_7215_423b_883f_a74f9bffbcf4 {
            get {
                // Whitespace inside the key literal would make the lookup miss, so the literal
                // must carry none.
                return ResourceManager.GetString("0afea7a2-7215-423b-883f-a74f9bffbcf4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0afeff12-21c8-4501-8de3-fa3ee0f03d96.
        /// </summary>
        internal static string _0afeff12_21c8_4501_8de3_fa3ee0f03d96 {
            get {
                // Matching against this key is ordinal on its characters. No culture-sensitive
                // comparison is applied to the key.
                return ResourceManager.GetString("0afeff12-21c8-4501-8de3-fa3ee0f03d96", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b0fbb28-a441-4ca4-b4b5-d5f43b6dc50d.
        /// </summary>
        internal static string _0b0fbb28_a441_4ca4_b4b5_d5f43b6dc50d {
            get {
                // The accessor keeps no reference to the result between calls.
                return ResourceManager.GetString("0b0fbb28-a441-4ca4-b4b5-d5f43b6dc50d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b156981-77d7-4ce1-b308-fab434ded692.
        /// </summary>
        internal static string _0b156981_77d7_4ce1_b308_fab434ded692 {
            get {
                // Under a right-to-left UI culture, the string returned carries whatever
                // directional text the table holds. No reordering happens here.
                return ResourceManager.GetString("0b156981-77d7-4ce1-b308-fab434ded692", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b166eb4-536b-44cd-99e9-602effc93012.
        /// </summary>
        internal static string _0b166eb4_536b_44cd_99e9_602effc93012 {
            get {
                // Reading the property in a debugger triggers the same lookup as reading it in
                // code.
                return ResourceManager.GetString("0b166eb4-536b-44cd-99e9-602effc93012", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b19e53f-9679-4615-868f-dbf10ba52f53.
        /// </summary>
        internal static string _0b19e53f_9679_4615_868f_dbf10ba52f53 {
            get {
                // The key in the table and this literal must match exactly, for example
                // "0b19e53f-9679-4615-868f-dbf10ba52f53".
                return ResourceManager.GetString("0b19e53f-9679-4615-868f-dbf10ba52f53", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b1e25e7-8124-46d1-8572-ea3ec805d3fb.
        /// </summary>
        internal static string _0b1e25e7_8124_46d1_8572_ea3ec805d3fb {
            get {
                // The first access to ResourceManager creates it. Later accessors share that
                // instance.
                return ResourceManager.GetString("0b1e25e7-8124-46d1-8572-ea3ec805d3fb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b1e8669-7d00-40bc-bc6c-9c4604d4ec4e.
        /// </summary>
        internal static string _0b1e8669_7d00_40bc_bc6c_9c4604d4ec4e {
            get {
                // A culture change takes effect on the next read. Values already read by callers
                // are not refreshed.
                return ResourceManager.GetString("0b1e8669-7d00-40bc-bc6c-9c4604d4ec4e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b215210-72b5-4a03-9be1-63b8f356b898.
        /// </summary>
        internal static string _0b215210_72b5_4a03_9be1_63b8f356b898 {
            get {
                // The accessor has no setter. Changing the text means editing the resource table.
                return ResourceManager.GetString("0b215210-72b5-4a03-9be1-63b8f356b898", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b23ace8-839b-45b3-8b9d-09350d660373.
        /// </summary>
        internal static string _0b23ace8_839b_45b3_8b9d_09350d660373 {
            get {
                // Identical text stored under several keys still comes back through separate
                // accessors. Nothing here merges them.
                return ResourceManager.GetString("0b23ace8-839b-45b3-8b9d-09350d660373", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b2f357c-a93d-47af-98f5-ebff23acbcbc.
        /// </summary>
        internal static string _0b2f357c_a93d_47af_98f5_ebff23acbcbc {
            get {
                // The lookup result depends only on the key and the culture, never on call order.
                return ResourceManager.GetString("0b2f357c-a93d-47af-98f5-ebff23acbcbc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b35fab0-8db9-43db-873f-e1cfcb102015.
        /// </summary>
        internal static string _0b35fab0_8db9_43db_873f_e1cfcb102015 {
            get {
                // Resource names are fixed at build time. Runtime changes to the table cannot
                // occur through this class.
                return ResourceManager.GetString("0b35fab0-8db9-43db-873f-e1cfcb102015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b3893a4-259a-4624-b76e-5ffd2af32720.
        /// </summary>
        internal static string _0b3893a4_259a_4624_b76e_5ffd2af32720 {
            get {
                // The key contains exactly four hyphens, so the property name contains exactly
                // five underscores counting the leading one.
                return ResourceManager.GetString("0b3893a4-259a-4624-b76e-5ffd2af32720", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b3de234-d044-4027-a40b-3801cf19e1ef.
        /// </summary>
        internal static string _0b3de234_d044_4027_a40b_3801cf19e1ef {
            get {
                // Null from this call means absent, in the same way as in every other accessor.
                return ResourceManager.GetString("0b3de234-d044-4027-a40b-3801cf19e1ef", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b4f6c30-4a4a-49f1-a614-6584babd8e1f.
        /// </summary>
        internal static string _0b4f6c30_4a4a_49f1_a614_6584babd8e1f {
            get {
                // Satellite tables are optional for each key. Any culture may omit this entry and
                // fall back.
                return ResourceManager.GetString("0b4f6c30-4a4a-49f1-a614-6584babd8e1f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b5a4406-4b5c-4008-adc6-98e67dcc69fd.
        /// </summary>
        internal static string _0b5a4406_4b5c_4008_adc6_98e67dcc69fd {
            get {
                // Treat the return value as display or lookup text of unknown length.
                return ResourceManager.GetString("0b5a4406-4b5c-4008-adc6-98e67dcc69fd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b5b7b52-b0a9-4d70-be49-b270afed8b66.
        /// </summary>
        internal static string _0b5b7b52_b0a9_4d70_be49_b270afed8b66 {
            get {
                // Properties are independent, so reading one never affects another.
                return ResourceManager.GetString("0b5b7b52-b0a9-4d70-be49-b270afed8b66", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b5bb10e-b2ce-47e3-92dd-eb23cb131998.
        /// </summary>
        internal static string _0b5bb10e_b2ce_47e3_92dd_eb23cb131998 {
            get {
                // A stale literal after a key rename in the table yields null, not a build error.
                return ResourceManager.GetString("0b5bb10e-b2ce-47e3-92dd-eb23cb131998", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b5c0707-1eb8-4321-9563-e6cdabe212f1.
        /// </summary>
        internal static string _0b5c0707_1eb8_4321_9563_e6cdabe212f1 {
            get {
                // The lookup works the same way whether it is called from the UI thread or a
                // worker thread, apart from which UI culture applies.
                return ResourceManager.GetString("0b5c0707-1eb8-4321-9563-e6cdabe212f1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b61c339-746f-46c8-804d-70b41ec0ef63.
        /// </summary>
        internal static string _0b61c339_746f_46c8_804d_70b41ec0ef63 {
            get {
                // The resource table is embedded in the assembly, so entries travel with the build
                // output.
                return ResourceManager.GetString("0b61c339-746f-46c8-804d-70b41ec0ef63", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b66a06b-7c99-4835-88c4-0312f317f690.
        /// </summary>
        internal static string _0b66a06b_7c99_4835_88c4_0312f317f690 {
            get {
                // Hyphens stay in the literal because the table stores the key in that form.
                return ResourceManager.GetString("0b66a06b-7c99-4835-88c4-0312f317f690", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b7b160a-36c9-432b-aaf8-21c1022e8f79.
        /// </summary>
        internal static string _0b7b160a_36c9_432b_aaf8_21c1022e8f79 {
            get {
                // For missing keys, the accessor behaves like every other one in the class.
                return ResourceManager.GetString("0b7b160a-36c9-432b-aaf8-21c1022e8f79", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b80c487-ee6c-42dd-b832-00e1ae664dac.
        /// </summary>
        internal static string _0b80c487_ee6c_42dd_b832_00e1ae664dac {
            get {
                // Cultures compare by name, so "fa" and "fa-IR" are different levels in the
                // fallback chain.
                return ResourceManager.GetString("0b80c487-ee6c-42dd-b832-00e1ae664dac", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b81d065-b69a-476a-9349-fe02eb134634.
        /// </summary>
        internal static string _0b81d065_b69a_476a_9349_fe02eb134634 {
            get {
                // No logging occurs here. Diagnosing a missing key needs checks at the call site.
                return ResourceManager.GetString("0b81d065-b69a-476a-9349-fe02eb134634", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b836b30-387a-4cc5-8ac7-4a5a26ab9ed5.
        /// </summary>
        internal static string _0b836b30_387a_4cc5_8ac7_4a5a26ab9ed5 {
            get {
                // Values must be strings in every culture table, or the read throws.
                return ResourceManager.GetString("0b836b30-387a-4cc5-8ac7-4a5a26ab9ed5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b8b85ba-4289-487e-a407-5fc05abf377c.
        /// </summary>
        internal static string _0b8b85ba_4289_487e_a407_5fc05abf377c {
            get {
                // Reading this under the invariant culture gives the neutral value.
                return ResourceManager.GetString("0b8b85ba-4289-487e-a407-5fc05abf377c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b8c271a-a9d7-4dee-9723-5e95a92f7c89.
        /// </summary>
        internal static string _0b8c271a_a9d7_4dee_9723_5e95a92f7c89 {
            get {
                // Key order in the table has no effect on lookup results.
                return ResourceManager.GetString("0b8c271a-a9d7-4dee-9723-5e95a92f7c89", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b8c9a62-c14f-4618-825b-2f72ee4ef811.
        /// </summary>
        internal static string _0b8c9a62_c14f_4618_825b_2f72ee4ef811 {
            get {
                // Each key maps to exactly one value per culture.
                return ResourceManager.GetString("0b8c9a62-c14f-4618-825b-2f72ee4ef811", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b93245c-6656-4ed3-8222-475a9b8fc86c.
        /// </summary>
        internal static string _0b93245c_6656_4ed3_8222_475a9b8fc86c {
            get {
                // Results are not interned or deduplicated by this class.
                return ResourceManager.GetString("0b93245c-6656-4ed3-8222-475a9b8fc86c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0b9e6f74-e7fb-4583-a747-2771c9711e3a.
        /// </summary>
        internal static string _0b9e6f74_e7fb_4583_a747_2771c9711e3a {
            get {
                // Key mismatch is the only way this accessor returns null while the table is
                // present.
                return ResourceManager.GetString("0b9e6f74-e7fb-4583-a747-2771c9711e3a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ba1b341-8c7f-49fe-aae3-7f9ff3ed96c5.
        /// </summary>
        internal static string _0ba1b341_8c7f_49fe_aae3_7f9ff3ed96c5 {
            get {
                // The accessor's cost is that of a dictionary lookup after the table has loaded.
                return ResourceManager.GetString("0ba1b341-8c7f-49fe-aae3-7f9ff3ed96c5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ba1c4fb-40c3-4802-8530-d405388ff04b.
        /// </summary>
        internal static string _0ba1c4fb_40c3_4802_8530_d405388ff04b {
            get {
                // Consistency between the identifier and the literal is not checked by the
                // compiler.
                return ResourceManager.GetString("0ba1c4fb-40c3-4802-8530-d405388ff04b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ba68e10-874f-46f5-b307-f14c0c809e60.
        /// </summary>
        internal static string _0ba68e10_874f_46f5_b307_f14c0c809e60 {
            get {
                // Callers can cache the result if the culture is fixed for their lifetime.
                return ResourceManager.GetString("0ba68e10-874f-46f5-b307-f14c0c809e60", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0baf714a-2aea-460b-ad83-8218b96b0b23.
        /// </summary>
        internal static string _0baf714a_2aea_460b_ad83_8218b96b0b23 {
            get {
                // The same pattern and rules as above apply to this accessor.
                return ResourceManager.GetString("0baf714a-2aea-460b-ad83-8218b96b0b23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0bbe47cf-ee1f-440e-aae1-28ae530cfb65.
        /// </summary>
        internal static string _0bbe47cf_ee1f_440e_aae1_28ae530cfb65 {
            get {
                // Neutral resources are the last stop in fallback for this key.
                return ResourceManager.GetString("0bbe47cf-ee1f-440e-aae1-28ae530cfb65", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0bcff06e-ce81-4134-9952-82b7ee3e97f5.
        /// </summary>
        internal static string _0bcff06e_ce81_4134_9952_82b7ee3e97f5 {
            get {
                // Empty keys never occur here, because every literal is a full 36-character key.
                return ResourceManager.GetString("0bcff06e-ce81-4134-9952-82b7ee3e97f5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0bdd7f7f-7910-416b-ad63-5c1b384caa31.
        /// </summary>
        internal static string _0bdd7f7f_7910_416b_ad63_5c1b384caa31 {
            get {
                // The length of the literal is always 36 characters: 32 hex digits plus 4 hyphens.
                return ResourceManager.GetString("0bdd7f7f-7910-416b-ad63-5c1b384caa31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0be43d36-0773-4d62-8450-a207593992f9.
        /// </summary>
        internal static string _0be43d36_0773_4d62_8450_a207593992f9 {
            get {
                // The identifier is therefore always 37 characters: one leading underscore plus
                // the 36 characters with hyphens replaced.
                return ResourceManager.GetString("0be43d36-0773-4d62-8450-a207593992f9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0be532da-ec77-4901-82ad-1e71b33150e3.
        /// </summary>
        internal static string _0be532da_ec77_4901_82ad_1e71b33150e3 {
            get {
                return ResourceManager.GetString("0be532da-ec77-4901-82ad-1e71b33150e3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0beebd78-e1c8-40c1-b432-25384f082b2e.
        /// </summary>
        internal static string _0beebd78_e1c8_40c1_b432_25384f082b2e {
            get {
                return ResourceManager.GetString("0beebd78-e1c8-40c1-b432-25384f082b2e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0bf0a82e-6117-4c41-a57e-564015c1bfdf.
        /// </summary>
        internal static string _0bf0a82e_6117_4c41_a57e_564015c1bfdf {
            get {
                return ResourceManager.GetString("0bf0a82e-6117-4c41-a57e-564015c1bfdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0bf28f6b-0849-4fdd-ab11-8f12a821f1be.
        /// </summary>
        internal static string _0bf28f6b_0849_4fdd_ab11_8f12a821f1be {
            get {
                return ResourceManager.GetString("0bf28f6b-0849-4fdd-ab11-8f12a821f1be", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c018ec6-5016-44b1-b65e-95af8e42b51f.
        /// </summary>
        internal static string _0c018ec6_5016_44b1_b65e_95af8e42b51f {
            get {
                return ResourceManager.GetString("0c018ec6-5016-44b1-b65e-95af8e42b51f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c051f58-c4c1-4a74-9a19-e31c3f0559ae.
        /// </summary>
        internal static string _0c051f58_c4c1_4a74_9a19_e31c3f0559ae {
            get {
                return ResourceManager.GetString("0c051f58-c4c1-4a74-9a19-e31c3f0559ae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c0a27a4-3076-4514-94c2-3e15fdbe935e.
        /// </summary>
        internal static string _0c0a27a4_3076_4514_94c2_3e15fdbe935e {
            get {
                return ResourceManager.GetString("0c0a27a4-3076-4514-94c2-3e15fdbe935e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c19094f-349f-4438-b332-6e5509f9fffa.
        /// </summary>
        internal static string _0c19094f_349f_4438_b332_6e5509f9fffa {
            get {
                return ResourceManager.GetString("0c19094f-349f-4438-b332-6e5509f9fffa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c1ab8b4-fb46-40b5-8dd6-c58aed6a609f.
        /// </summary>
        internal static string _0c1ab8b4_fb46_40b5_8dd6_c58aed6a609f {
            get {
                return ResourceManager.GetString("0c1ab8b4-fb46-40b5-8dd6-c58aed6a609f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c285749-6f7b-4639-884e-93d8489c0003.
        /// </summary>
        internal static string _0c285749_6f7b_4639_884e_93d8489c0003 {
            get {
                return ResourceManager.GetString("0c285749-6f7b-4639-884e-93d8489c0003", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c3920e7-92cd-42b9-80b0-e5d082595dfc.
        /// </summary>
        internal static string _0c3920e7_92cd_42b9_80b0_e5d082595dfc {
            get {
                return ResourceManager.GetString("0c3920e7-92cd-42b9-80b0-e5d082595dfc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c3fe609-e1fa-4abf-a5d4-21c9190412d9.
        /// </summary>
        internal static string _0c3fe609_e1fa_4abf_a5d4_21c9190412d9 {
            get {
                return ResourceManager.GetString("0c3fe609-e1fa-4abf-a5d4-21c9190412d9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c409523-4408-41fc-99dc-dbdcf271181e.
        /// </summary>
        internal static string _0c409523_4408_41fc_99dc_dbdcf271181e {
            get {
                return ResourceManager.GetString("0c409523-4408-41fc-99dc-dbdcf271181e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c459c28-03ae-44ea-9a6a-b73a302a3d82.
        /// </summary>
        internal static string _0c459c28_03ae_44ea_9a6a_b73a302a3d82 {
            get {
                return ResourceManager.GetString("0c459c28-03ae-44ea-9a6a-b73a302a3d82", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c46bf4c-43c1-4724-b585-d1e721bb262e.
        /// </summary>
        internal static string _0c46bf4c_43c1_4724_b585_d1e721bb262e {
            get {
                return ResourceManager.GetString("0c46bf4c-43c1-4724-b585-d1e721bb262e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c4a5955-98c4-4adb-83a2-9658445dd1db.
        /// </summary>
        internal static string _0c4a5955_98c4_4adb_83a2_9658445dd1db {
            get {
                return ResourceManager.GetString("0c4a5955-98c4-4adb-83a2-9658445dd1db", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c4b8798-9a3d-4094-b062-2ea125553e13.
        /// </summary>
        internal static string _0c4b8798_9a3d_4094_b062_2ea125553e13 {
            get {
                return ResourceManager.GetString("0c4b8798-9a3d-4094-b062-2ea125553e13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c50adf6-5901-4ad6-88fc-06b851f435b1.
        /// </summary>
        internal static string _0c50adf6_5901_4ad6_88fc_06b851f435b1 {
            get {
                return ResourceManager.GetString("0c50adf6-5901-4ad6-88fc-06b851f435b1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c589068-4bb8-4a21-9213-eb0722656713.
        /// </summary>
        internal static string _0c589068_4bb8_4a21_9213_eb0722656713 {
            get {
                return ResourceManager.GetString("0c589068-4bb8-4a21-9213-eb0722656713", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c5e524b-ce59-44a3-9bd2-103244e88bb3.
        /// </summary>
        internal static string _0c5e524b_ce59_44a3_9bd2_103244e88bb3 {
            get {
                return ResourceManager.GetString("0c5e524b-ce59-44a3-9bd2-103244e88bb3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c630382-5ae5-46f0-86db-91051682eb98.
        /// </summary>
        internal static string _0c630382_5ae5_46f0_86db_91051682eb98 {
            get {
                return ResourceManager.GetString("0c630382-5ae5-46f0-86db-91051682eb98", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c69369d-e621-46e3-9927-330f7913329b.
        /// </summary>
        internal static string _0c69369d_e621_46e3_9927_330f7913329b {
            get {
                return ResourceManager.GetString("0c69369d-e621-46e3-9927-330f7913329b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c774ea7-af97-4657-b4f2-138b218c196b.
        /// </summary>
        internal static string _0c774ea7_af97_4657_b4f2_138b218c196b {
            get {
                return ResourceManager.GetString("0c774ea7-af97-4657-b4f2-138b218c196b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c856b93-910e-4db7-a4a0-3feba99a13b5.
        /// </summary>
        internal static string _0c856b93_910e_4db7_a4a0_3feba99a13b5 {
            get {
                return ResourceManager.GetString("0c856b93-910e-4db7-a4a0-3feba99a13b5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c857a76-3700-4d21-a2b6-a2a4c82090cc.
        /// </summary>
        internal static string _0c857a76_3700_4d21_a2b6_a2a4c82090cc {
            get {
                return ResourceManager.GetString("0c857a76-3700-4d21-a2b6-a2a4c82090cc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c8be5ac-b55c-458b-8bec-d789248d8306.
        /// </summary>
        internal static string _0c8be5ac_b55c_458b_8bec_d789248d8306 {
            get {
                return ResourceManager.GetString("0c8be5ac-b55c-458b-8bec-d789248d8306", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c8dd4fb-444a-4fcd-b1c1-bf204cb3b729.
        /// </summary>
        internal static string _0c8dd4fb_444a_4fcd_b1c1_bf204cb3b729 {
            get {
                return ResourceManager.GetString("0c8dd4fb-444a-4fcd-b1c1-bf204cb3b729", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c8f0687-ed1c-4c62-ad1e-0a5915f9ffe6.
        /// </summary>
        internal static string _0c8f0687_ed1c_4c62_ad1e_0a5915f9ffe6 {
            get {
                return ResourceManager.GetString("0c8f0687-ed1c-4c62-ad1e-0a5915f9ffe6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c920baa-18ee-4d25-a517-84ba1c74b824.
        /// </summary>
        internal static string _0c920baa_18ee_4d25_a517_84ba1c74b824 {
            get {
                return ResourceManager.GetString("0c920baa-18ee-4d25-a517-84ba1c74b824", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c9b25b0-12a6-40d4-90bc-7a6d4b438f9b.
        /// </summary>
        internal static string _0c9b25b0_12a6_40d4_90bc_7a6d4b438f9b {
            get {
                return ResourceManager.GetString("0c9b25b0-12a6-40d4-90bc-7a6d4b438f9b", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0c9c44c7-055a-4be1-b554-8a17c135866c.
        /// </summary>
        internal static string _0c9c44c7_055a_4be1_b554_8a17c135866c {
            get {
                return ResourceManager.GetString("0c9c44c7-055a-4be1-b554-8a17c135866c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ca7321d-2d7e-4574-a72f-5e75e2e26326.
        /// </summary>
        internal static string _0ca7321d_2d7e_4574_a72f_5e75e2e26326 {
            get {
                return ResourceManager.GetString("0ca7321d-2d7e-4574-a72f-5e75e2e26326", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0cab5619-03b1-4007-84e3-0cadc978bea7.
        /// </summary>
        internal static string _0cab5619_03b1_4007_84e3_0cadc978bea7 {
            get {
                return ResourceManager.GetString("0cab5619-03b1-4007-84e3-0cadc978bea7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0cba8ee2-6226-4415-acf7-ccd5a58a1d0f.
        /// </summary>
        internal static string _0cba8ee2_6226_4415_acf7_ccd5a58a1d0f {
            get {
                return ResourceManager.GetString("0cba8ee2-6226-4415-acf7-ccd5a58a1d0f", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0cc3d7e2-d0af-4e5e-bdb2-bf5e5ef092c8.
        /// </summary>
        internal static string _0cc3d7e2_d0af_4e5e_bdb2_bf5e5ef092c8 {
            get {
                return ResourceManager.GetString("0cc3d7e2-d0af-4e5e-bdb2-bf5e5ef092c8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0cc96baf-a3b0-49b3-b6f1-cebd3dfd63b4.
        /// </summary>
        internal static string _0cc96baf_a3b0_49b3_b6f1_cebd3dfd63b4 {
            get {
                return ResourceManager.GetString("0cc96baf-a3b0-49b3-b6f1-cebd3dfd63b4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0ceeb835-c1b1-4d43-9c2e-e083a04766c4.
        /// </summary>
        internal static string _0ceeb835_c1b1_4d43_9c2e_e083a04766c4 {
            get {
                return ResourceManager.GetString("0ceeb835-c1b1-4d43-9c2e-e083a04766c4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0cef6123-c286-4ca8-9b8a-1907af47fbad.
        /// </summary>
        internal static string _0cef6123_c286_4ca8_9b8a_1907af47fbad {
            get {
                return ResourceManager.GetString("0cef6123-c286-4ca8-9b8a-1907af47fbad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0cf0afa8-b9c5-4cd1-bb12-f4679c34784a.
        /// </summary>
        internal static string _0cf0afa8_b9c5_4cd1_bb12_f4679c34784a {
            get {
                return ResourceManager.GetString("0cf0afa8-b9c5-4cd1-bb12-f4679c34784a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0cf74380-bf83-4f85-80dc-1e2f24e86002.
        /// </summary>
        internal static string _0cf74380_bf83_4f85_80dc_1e2f24e86002 {
            get {
                return ResourceManager.GetString("0cf74380-bf83-4f85-80dc-1e2f24e86002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0cffe61d-40a2-40cf-878d-91f6019e3910.
        /// </summary>
        internal static string _0cffe61d_40a2_40cf_878d_91f6019e3910 {
            get {
                return ResourceManager.GetString("0cffe61d-40a2-40cf-878d-91f6019e3910", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d0043c3-2b2a-4778-980d-7bb4af4ff156.
        /// </summary>
        internal static string _0d0043c3_2b2a_4778_980d_7bb4af4ff156 {
            get {
                return ResourceManager.GetString("0d0043c3-2b2a-4778-980d-7bb4af4ff156", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d0a5d66-ddb1-489b-ad0b-0de23edfdfd2.
        /// </summary>
        internal static string _0d0a5d66_ddb1_489b_ad0b_0de23edfdfd2 {
            get {
                return ResourceManager.GetString("0d0a5d66-ddb1-489b-ad0b-0de23edfdfd2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d0bae85-cf09-4d46-b1f2-4315d70c89ce.
        /// </summary>
        internal static string _0d0bae85_cf09_4d46_b1f2_4315d70c89ce {
            get {
                return ResourceManager.GetString("0d0bae85-cf09-4d46-b1f2-4315d70c89ce", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d104748-b4b9-4004-b2cf-b58b9709da72.
        /// </summary>
        internal static string _0d104748_b4b9_4004_b2cf_b58b9709da72 {
            get {
                return ResourceManager.GetString("0d104748-b4b9-4004-b2cf-b58b9709da72", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d133378-c093-445d-83db-c884f73b0efb.
        /// </summary>
        internal static string _0d133378_c093_445d_83db_c884f73b0efb {
            get {
                return ResourceManager.GetString("0d133378-c093-445d-83db-c884f73b0efb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d1401f1-53da-4125-82d5-5816e475e6b6.
        /// </summary>
        internal static string _0d1401f1_53da_4125_82d5_5816e475e6b6 {
            get {
                return ResourceManager.GetString("0d1401f1-53da-4125-82d5-5816e475e6b6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d1bbb5e-4f61-46ac-bff9-4be153a1e3b4.
        /// </summary>
        internal static string _0d1bbb5e_4f61_46ac_bff9_4be153a1e3b4 {
            get {
                return ResourceManager.GetString("0d1bbb5e-4f61-46ac-bff9-4be153a1e3b4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d1ffa1b-5d63-4acd-ac55-5b1dfb543933.
        /// </summary>
        internal static string _0d1ffa1b_5d63_4acd_ac55_5b1dfb543933 {
            get {
                return ResourceManager.GetString("0d1ffa1b-5d63-4acd-ac55-5b1dfb543933", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d2af89d-b304-44eb-80e8-a29cc243e49e.
        /// </summary>
        internal static string _0d2af89d_b304_44eb_80e8_a29cc243e49e {
            get {
                return ResourceManager.GetString("0d2af89d-b304-44eb-80e8-a29cc243e49e", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d3120b5-f17d-41c4-bb21-3d383708535c.
        /// </summary>
        internal static string _0d3120b5_f17d_41c4_bb21_3d383708535c {
            get {
                return ResourceManager.GetString("0d3120b5-f17d-41c4-bb21-3d383708535c", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d3305be-70db-4d71-b685-075f1224f3b1.
        /// </summary>
        internal static string _0d3305be_70db_4d71_b685_075f1224f3b1 {
            get {
                return ResourceManager.GetString("0d3305be-70db-4d71-b685-075f1224f3b1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d33baf2-ac3f-45fa-8996-7c9bb16b19c1.
        /// </summary>
        internal static string _0d33baf2_ac3f_45fa_8996_7c9bb16b19c1 {
            get {
                return ResourceManager.GetString("0d33baf2-ac3f-45fa-8996-7c9bb16b19c1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d3a6db5-1935-4454-b622-138c6746be19.
        /// </summary>
        internal static string _0d3a6db5_1935_4454_b622_138c6746be19 {
            get {
                return ResourceManager.GetString("0d3a6db5-1935-4454-b622-138c6746be19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d4104b8-dba6-43cf-8ffb-191ff181fa57.
        /// </summary>
        internal static string _0d4104b8_dba6_43cf_8ffb_191ff181fa57 {
            get {
                return ResourceManager.GetString("0d4104b8-dba6-43cf-8ffb-191ff181fa57", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d47b506-68f5-4504-a023-469f136fe72d.
        /// </summary>
        internal static string _0d47b506_68f5_4504_a023_469f136fe72d {
            get {
                return ResourceManager.GetString("0d47b506-68f5-4504-a023-469f136fe72d", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d5fb263-4761-4598-9690-1b7a823abbed.
        /// </summary>
        internal static string _0d5fb263_4761_4598_9690_1b7a823abbed {
            get {
                return ResourceManager.GetString("0d5fb263-4761-4598-9690-1b7a823abbed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 0d684669-c6a8-4afa-b963-272d86c974b8.
        /// </summary>
        internal static string _0d684669_c6a8_4afa_b963_272d86c974b8 {
            get {
                // The last accessor follows the same mapping:
                // "0d684669-c6a8-4afa-b963-272d86c974b8" becomes
                // "_0d684669_c6a8_4afa_b963_272d86c974b8".
                return ResourceManager.GetString("0d684669-c6a8-4afa-b963-272d86c974b8", resourceCulture);
            }
        }
    }
}
