/*
 * Turns a folder of RAR archives holding tax registration material into a SQL script and sorts the
 * archives into sibling folders. GetDirInfo calls GetRARInfo on each archive. When the name, SSN,
 * MEM code and private key were all found, it appends Person and PersonTree inserts to _all.txt
 * and moves the archive to todb; otherwise it moves the archive to bad. GetRARInfo reads an
 * inf.txt file and PDFs for the personal fields, normalising each line with CorrectText first, and
 * takes the CSR and key texts from loose files or from a nested zip. Each value taken from an
 * archive or a path goes through SqlText before entering the script.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Solvorio.Common;
using SharpCompress.Archives;
using SharpCompress.Archives.Rar;
using SharpCompress.Archives.Zip;
using SharpCompress.Common;
using SharpCompress.Readers;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace TaxGovWinCore
{
    class TaxCalrenorTools
    {
        /// <summary>
        /// Maps each lam-alef ligature form to its two-letter sequence, which a char value cannot
        /// hold; CorrectText consults this table only after charMap has no entry.
        /// </summary>
        private static Dictionary<char, string> charStringMap = new Dictionary<char, string>()
        {
            { 'ﻼ', "لا" },
            { 'ﻻ', "لا" }
        };

        /// <summary>
        /// Maps shaped presentation forms of letters, as text extraction can return them, back to
        /// base Persian letters, so the Contains and Regex checks in GetRARInfo match a word
        /// whichever glyph shapes it was stored with.
        /// </summary>
        private static Dictionary<char, char> charMap = new Dictionary<char, char>()
        {
                { 'ﺍ', 'ا' },
                { 'ﺎ', 'ا' },
                { 'ﺐ', 'ب' },
                { 'ﺑ', 'ب' },
                { 'ﺒ', 'ب' },
                { 'ﺏ', 'ب' },
                { 'ﭗ', 'پ' },
                { 'ﭘ', 'پ' },
                { 'ﭙ', 'پ' },
                { 'ﭖ', 'پ' },
                { 'ﺘ', 'ت' },
                { 'ﺗ', 'ت' },
                { 'ﺖ', 'ت' },
                { 'ﺕ', 'ت' },
                { 'ﺜ', 'ث' },
                { 'ﺙ', 'ث' },
                { 'ﺚ', 'ث' },
                { 'ﺛ', 'ث' },
                { 'ﺞ', 'ج' },
                { 'ﺠ', 'ج' },
                { 'ﺟ', 'ج' },
                { 'ﺝ', 'ج' },
                { 'ﭻ', 'چ' },
                { 'ﭽ', 'چ' },
                { 'ﭼ', 'چ' },
                { 'ﭺ', 'چ' },
                { 'ﺦ', 'خ' },
                { 'ﺨ', 'خ' },
                { 'ﺧ', 'خ' },
                { 'ﺥ', 'خ' },
                { 'ﺢ', 'ح' },
                { 'ﺤ', 'ح' },
                { 'ﺣ', 'ح' },
                { 'ﺪ', 'د' },
                { 'ﺩ', 'د' },
                { 'ﺫ', 'ذ' },
                { 'ﺬ', 'ذ' },
                { 'ﺭ', 'ر' },
                { 'ﺮ', 'ر' },
                { 'ﺯ', 'ز' },
                { 'ﺰ', 'ز' },
                { 'ﮋ', 'ژ' },
                { 'ﺳ', 'س' },
                { 'ﺴ', 'س' },
                { 'ﺲ', 'س' },
                { 'ﺷ', 'ش' },
                { 'ﺸ', 'ش' },
                { 'ﺶ', 'ش' },
                { 'ﺻ', 'ص' },
                { 'ﺼ', 'ص' },
                { 'ﺺ', 'ص' },
                { 'ﺽ', 'ض' },
                { 'ﻀ', 'ض' },
                { 'ﺿ', 'ض' },
                { 'ﺾ', 'ض' },
                { 'ﻁ', 'ط' },
                { 'ﻂ', 'ط' },
                { 'ﻄ', 'ط' },
                { 'ﻃ', 'ط' },
                { 'ﻅ', 'ظ' },
                { 'ﻆ', 'ظ' },
                { 'ﻈ', 'ظ' },
                { 'ﻇ', 'ظ' },
                { 'ﻋ', 'ع' },
                { 'ﻌ', 'ع' },
                { 'ﻊ', 'ع' },
                { 'ﻏ', 'غ' },
                { 'ﻐ', 'غ' },
                { 'ﻎ', 'غ' },
                { 'ﻓ', 'ف' },
                { 'ﻔ', 'ف' },
                { 'ﻒ', 'ف' },
                { 'ﻕ', 'ق' },
                { 'ﻘ', 'ق' },
                { 'ﻖ', 'ق' },
                { 'ﻗ', 'ق' },
                { 'ﮐ', 'ک' },
                { 'ﻛ', 'ک' },
                { 'ﻜ', 'ک' },
                { 'ﻚ', 'ک' },
                { 'ک', 'ک' },
                { 'ﮑ', 'ک' },
                { 'ﮏ', 'ک' },
                { 'ﮒ', 'گ' },
                { 'ﮓ', 'گ' },
                { 'ﮔ', 'گ' },
                { 'ﮕ', 'گ' },
                { 'ﻝ', 'ل' },
                { 'ﻠ', 'ل' },
                { 'ﻞ', 'ل' },
                { 'ﻟ', 'ل' },
                { 'ﻣ', 'م' },
                { 'ﻤ', 'م' },
                { 'ﻢ', 'م' },
                { 'ﻥ', 'ن' },
                { 'ﻨ', 'ن' },
                { 'ﻦ', 'ن' },
                { 'ﻧ', 'ن' },
                { 'ﻭ', 'و' },
                { 'ﻮ', 'و' },
                { 'ﻫ', 'ه' },
                { 'ﻬ', 'ه' },
                { 'ﻪ', 'ه' },
                { 'ﺋ', 'ئ' },
                { 'ﻳ', 'ی' },
                { 'ﻴ', 'ی' },
                { 'ﯾ', 'ی' },
                { 'ﯿ', 'ی' },
                { 'ﯽ', 'ی' },
                { 'ی', 'ی' },
                { 'ﻲ', 'ی' }
        };

        /// <summary>
        /// Rewrites a line character by character: Persian digits become ASCII, shaped letters
        /// become base letters, ligatures expand to two letters, and anything else is copied. The
        /// result can be longer than the input, and it is what the \d and [A-Z0-9] patterns in
        /// GetRARInfo are matched against.
        /// </summary>
        private static string CorrectText(string text)
        {
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                // The Persian digits are contiguous from U+06F0, so offsetting gives the ASCII
                // digit: ۷ is U+06F7, minus U+06F0 is 7, plus '0' gives '7'.
                if (c >= '۰' && c <= '۹')
                {
                    sb.Append((char)(c - '۰' + '0')); // تبدیل فارسی به لاتین
                } else if (charMap.TryGetValue(c, out char letter))
                {
                    sb.Append(letter);
                } else if (charStringMap.TryGetValue(c, out string letters))
                {
                    sb.Append(letters);
                }
                else
                {
                    sb.Append(c); // بقیه حروف بدون تغییر
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal: null becomes an empty string and each
        /// ' is doubled, so it's becomes it''s.
        /// </summary>
        private static string SqlText(object value)
        {
            return (value?.ToString() ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Reads only *.rar files directly inside dirPath. The bad and todb targets are reached
        /// through "..", so both must already exist beside dirPath. Any exception ends the whole
        /// loop with a printed message, leaving the remaining archives where they are.
        /// </summary>
        public static void GetDirInfo(string dirPath)
        {
            try
            {
                string[] rarFiles = Directory.GetFiles(dirPath, "*.rar");

                foreach (string rarFile in rarFiles)
                {
                    var rarInfo = GetRARInfo(rarFile);

                    var fileObj = new FileInfo(rarFile);

                    // Name, SSN, MEM and the private key are required; csr, pub, cmp, mobile and
                    // rahgiri may be empty and still produce SQL.
                    if (rarInfo["Name"].ToString().Empty() || rarInfo["SSN"].ToString().Empty() || 
                        rarInfo["MEM"].ToString().Empty() || rarInfo["prv"].ToString().Empty())
                    {
                        // Moving the archive out of dirPath means a later run does not pick it up
                        // again.
                        fileObj.MoveTo(Path.Combine(fileObj.Directory.FullName, "..", "bad", fileObj.Name));
                        continue;
                    }

                    // mgr is the lower-cased name of dirPath's parent folder, so the folder layout
                    // decides the label written into the address column; any folder not listed
                    // keeps ?xx.
                    string mgr = fileObj.Directory.Parent.Name.ToLower();
                    var mobaleghPhone = "?xx";

                    switch (mgr)
                    {
                        case "karimi":
                            mobaleghPhone = "کریمی؟؟؟";
                            break;
                        case "bahrami":
                            mobaleghPhone = "بهرامی؟؟؟";
                            break;
                    }

                    // Values map by position: cmp to fname, Name to LName, MEM to RegisterNo,
                    // rahgiri plus mobile to mobile, label plus archive name to address, mgr to
                    // Fax, and the one-line private key to Comments. Person takes @@IDENTITY from
                    // the preceding IDGuide insert. The PersonTree leaf takes the identity of its
                    // own IDGuide insert, with BizRefID one lower, which points at the Person row
                    // only when those identity values are consecutive. A dashed line ends each
                    // batch.
                    File.AppendAllText(Path.Combine(dirPath, "_all.txt"),
                        @$"insert into IDGuide values ('taxperson', getdate());insert into IDGuide values ('taxperson', getdate());{Environment.NewLine}insert into Person(id, ObjVer, Person_Type, IsIdle, code, PersonType, SubSbID,
                        fname, 
                        LName, 
                        ssn, 
                        RegisterNo, 
                        mobile,
                        address,
                        Fax, 
                        Comments) {Environment.NewLine}select @@IDENTITY, 999, 'Person', 0, 0, 0, 180071,
                        '{SqlText(rarInfo["cmp"])}', --fname = file name + ???
                        '{SqlText(rarInfo["Name"])}',                  --lname = person name from pdf
                        '{SqlText(rarInfo["SSN"])}',                   --ssn 
                        '{SqlText(rarInfo["MEM"])}',                   --mem
                        '{SqlText(rarInfo["rahgiri"])} {SqlText(rarInfo["mobile"])}',                   --mobile
                        '{SqlText(mobaleghPhone)} {SqlText(fileObj.Name)}', --tel = file name + ???
                        '{SqlText(mgr)}- 000',              --fax = manager
                        '00 00 00 {SqlText(rarInfo["prv"].ToString().Replace("\r", "").Replace("\n", ""))}';{Environment.NewLine}insert into IDGuide values ('taxpersontree', getdate());{Environment.NewLine}insert into PersonTree (id, ObjVer, Node_Type, name, ParentID, BizRefID) 
                            select @@IDENTITY, 999, 'PersonLeaf', '{SqlText(rarInfo["cmp"])} {SqlText(rarInfo["Name"])}', 185818, @@IDENTITY-1; {Environment.NewLine}---------------------------------------{Environment.NewLine}{Environment.NewLine}");

                    // The move comes after the append, so if it throws, the batch stays in
                    // _all.txt, the archive stays in dirPath and the loop stops.
                    fileObj.MoveTo(Path.Combine(fileObj.Directory.FullName, "..", "todb", fileObj.Name));

                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("خطایی رخ داد: " + ex.Message);
            }
        }

        /// <summary>
        /// Visits each non-directory entry once and routes it by name suffix, compared in lower
        /// case: inf.txt and .pdf entries fill the personal fields, .zip entries are unpacked and
        /// their files classified, and any other entry is classified directly. Fields nothing
        /// matched come back as empty strings. Later entries can overwrite or block values set by
        /// earlier ones, so entry order inside the archive affects the result.
        /// </summary>
        public static ViewModel GetRARInfo(string rarFilePath)
        {
            string csr = "";
            string prvKey = "";
            string pubKey = "";

            // Reads the whole stream as UTF-8 and files it by name, checking csr before pri before
            // pub, so a name holding both csr and pub counts as CSR. Content whose name matches
            // none of the three is read and dropped, and a later file of the same kind replaces an
            // earlier one.
            void csrFilesDetect(string fileName, Stream fileStream)
            {
                using (var reader = new StreamReader(fileStream, Encoding.UTF8))
                {
                    string content = reader.ReadToEnd();

                    if (fileName.ToLower().Contains("csr"))
                    {
                        csr = content;
                    }
                    else if (fileName.ToLower().Contains("pri"))
                    {
                        prvKey = content;
                    }
                    else if (fileName.ToLower().Contains("pub"))
                    {
                        pubKey = content;
                    }
                }
            }

            string name = "";
            string ssn = "";
            string mem = "";
            string cmp = "";
            string mobile = "";
            string rahgiri = "";

            using (var rarArchive = RarArchive.Open(rarFilePath))
            {
                foreach (var entry in rarArchive.Entries.Where(e => !e.IsDirectory))
                {
                    using (var stream = entry.OpenEntryStream())
                    {
                        if (entry.Key.ToLower().EndsWith("inf.txt"))
                        {
                            using var reader = new StreamReader(stream);
                            string? line;
                            // Trim runs inside the null check, so whitespace-only lines reach the
                            // Empty test as blanks and are skipped.
                            while ((line = reader.ReadLine()?.Trim()) != null)
                            {
                                if (line.Empty()) continue;

                                line = CorrectText(line);
                                // Only the first pattern that matches a line is used. For eco, the
                                // first digit run after the word becomes the SSN, e.g. "eco no:
                                // 0123" gives 0123.
                                Match m = Regex.Match(line, @"eco[^0-9]*(\d+)");

                                if (m.Success)
                                {
                                    ssn = m.Groups[1].ToString();
                                }
                                else
                                {
                                    // The greedy .* starts the capture after the last colon; name
                                    // parts are appended in line order, with double spaces
                                    // collapsed.
                                    m = Regex.Match(line, @"nam.*:(.+)");

                                    if (m.Success)
                                    {
                                        name = name + " " + m.Groups[1];
                                        name = (name.Replace("  ", " ")).Trim();
                                    }
                                    else
                                    {
                                        m = Regex.Match(line, @"cmp.*:(.+)");

                                        if (m.Success)
                                        {
                                            // cmp text is placed in front of whatever name holds,
                                            // so it comes first whether its line is read before or
                                            // after the nam lines.
                                            name = m.Groups[1] + " " + name;
                                            name = (name.Replace("  ", " ")).Trim();
                                        }
                                        else
                                        {
                                            // The greedy .* leaves the group the last six capitals
                                            // or digits on the line, e.g. "mem: AB12CD34" gives
                                            // 12CD34.
                                            m = Regex.Match(line, @"mem.*([A-Z0-9]{6})");

                                            if (m.Success)
                                            {
                                                mem = m.Groups[1].ToString();
                                            }

                                        }
                                    }

                                }
                            }
                        } 
                        else if (entry.Key.ToLower().EndsWith(".pdf"))
                        {
                            // Each PDF entry is written to the same temp path, overwriting the
                            // previous one, and the file is deleted after its lines are read.
                            string filePath = Path.Combine(Path.GetTempPath(), "tax.0311.pdf");
                            entry.WriteToFile(filePath);

                            // Text from all pages is joined with newlines and re-read line by
                            // line, so a page break looks like an ordinary line break.
                            TextReader pdfText = new StringReader(string.Join("\n", PdfDocument.Open(File.ReadAllBytes(filePath)).GetPages().Select(p => ContentOrderTextExtractor.GetText(p))));
                            string? line;

                            while ((line = pdfText.ReadLine()?.Trim()) != null)
                            {
                                if (line.Empty()) continue;

                                line = CorrectText(line);

                                // Only the first line holding that family-name word sets name,
                                // when name is still empty. It keeps the text after the last colon
                                // with the honorific prefixes removed. A later parenthesised SSN
                                // line can still replace it.
                                if (name.Empty() && line.Contains("خانوادگ"))
                                {
                                    name = line.Substring(line.LastIndexOf(":") + 1).Replace("جناب آقای", "").Replace("سرکار خانم", "").Trim(); 
                                }

                                // m holds the first ten-digit run on the line and is reused below
                                // for mobile and rahgiri.
                                Match m = Regex.Match(line, @"(\d{10})");

                                if (m.Success)
                                {
                                    // && binds tighter than ||, so the number counts as the SSN
                                    // when the line has both parentheses, or has the
                                    // national-number word but not the mobile label.
                                    if (line.Contains("(") && line.Contains(")") || line.Contains("ملی") && !line.Contains("موبایل:"))
                                    {
                                        ssn = m.Groups[1].ToString();

                                        if (line.Contains("(") && line.Contains(")"))
                                        {
                                            name = line.Replace(ssn, "").Replace("(", "").Replace(")", "").Replace("  ", " ").Trim();
                                        }

                                        // Only lines that also contain the taxpayer word go on to
                                        // set cmp; either way the line gets no further tests.
                                        if (!line.Contains("مودی"))
                                            continue;

                                        // Takes the text after the first colon and drops the six
                                        // characters before the national-number word. For example,
                                        // with the colon at index 5 and the word at 20, the start
                                        // is 6 and the length is 20 - 5 - 7 = 8, so indices 6 to
                                        // 13 are kept.
                                        cmp = line.Substring(line.IndexOf(":") + 1, line.IndexOf("ملی") - line.IndexOf(":") - 7).Trim();
                                        continue;
                                    } 
                                }
                              
                                // The first capital followed by five capitals or digits becomes
                                // MEM and stops reading this PDF, so a mobile or rahgiri on that
                                // line or any later line is not picked up.
                                Match memMatch = Regex.Match(line, @"[^A-Z0-9]*([A-Z][A-Z0-9]{5})");

                                if (memMatch.Success)
                                {
                                    mem = memMatch.Groups[1].ToString();
                                    break;
                                }

                                // mobile and rahgiri reuse the ten-digit run found above, so they
                                // stay empty when that line's number has another length.
                                if (m.Success && line.Contains("موبایل:"))
                                {
                                    mobile = m.Groups[1].ToString();
                                }

                                if (m.Success && line.Contains("رهگ"))
                                {
                                    rahgiri = m.Groups[1].ToString();
                                }
                            }

                            File.Delete(filePath);

                        }
                        else if (entry.Key.ToLower().EndsWith(".zip"))
                        {
                            // A nested zip is written to temp under its own file name, each file
                            // inside is classified by csrFilesDetect, and the zip is then deleted.
                            string filePath = Path.Combine(Path.GetTempPath(), Path.GetFileName(entry.Key));
                            entry.WriteToFile(filePath);

                            using (var archive = ZipArchive.Open(filePath))
                            {
                                foreach (var zipEntry in archive.Entries.Where(e => !e.IsDirectory))
                                {
                                    using (var zipStream = zipEntry.OpenEntryStream())
                                    {
                                        csrFilesDetect(zipEntry.Key, zipStream);
                                    }
                                }
                            }

                            File.Delete(filePath);

                        }
                        else
                        {
                            // Loose entries of any other type, such as key files, are classified
                            // straight from the RAR stream.
                            csrFilesDetect(entry.Key, stream);
                        }
                    }
                }
            }

            // The keys are written exactly as GetDirInfo reads them: SSN and MEM in capitals, Name
            // capitalised, and prv, cmp, mobile and rahgiri in lower case.
            return new ViewModel()
            {
                ["csr"] = csr,
                ["prv"] = prvKey,
                ["pub"] = pubKey,
                ["SSN"] = ssn,
                ["Name"] = name,
                ["MEM"] = mem,
                ["cmp"] = cmp,
                ["mobile"] = mobile,
                ["rahgiri"] = rahgiri
            };
        }

        private struct ExtractedFileSet
        {
            public string csr;
            public string prvKey;
            public string pubKey;
        }

    }
}
