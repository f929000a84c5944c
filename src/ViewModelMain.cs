/*
 * Loads a tab-separated text file chosen by the user, checks its first line as a header record and
 * each following line as a body record, and exposes the results as collections for binding.
 * OpenFileDialog reads and splits the file, then calls ConvertHeader and ConvertBody in that
 * order. Each failed field check adds a tab-ended label to the record's Message. ConvertBody also
 * points BodyDetailsListDisplay at the full list, and the All, Valid and Error commands later
 * replace that display with filtered copies of BodyDetailsList. Each command object is created on
 * first read and reused after that.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace FileStructureValidationWPF
{
    class ViewModelMain : ViewModelBase
    {
        /// <summary>
        /// Backing fields for the command properties below; each stays null until its property is
        /// first read.
        /// </summary>
        ICommand _OpenFileDialogCommand;
        ICommand _FillHeaderDetails;
        ICommand _AllClick;
        ICommand _ValidClick;
        ICommand _ErrorClick;

        // A number field holds digits only; an amount may also have one decimal mark.
        const string WholeNumberPattern = "^\\d+$";
        /// <summary>
        /// Digits before the mark are optional, but the value must end in at least one digit:
        /// "12.50", ".5" and "3,75" match, while "12." and "1.2.3" don't.
        /// </summary>
        const string AmountPattern = "^\\d*[.,]?\\d+$";

        // commands
        public ICommand OpenFileDialogCommand
        {
            get
            {
                // Created once on first read and cached, so the view always gets the same
                // RelayCommand; the command parameter p is ignored.
                if (_OpenFileDialogCommand == null)
                    _OpenFileDialogCommand = new RelayCommand(p => this.OpenFileDialog());

                return _OpenFileDialogCommand;
            }
        }

        public ICommand FillHeaderDetails
        {
            get
            {
                // Same lazy pattern; the command runs FillHeader, which appends to the header list
                // rather than reloading it.
                if (_FillHeaderDetails == null)
                    _FillHeaderDetails = new RelayCommand(p => this.FillHeader());

                return _FillHeaderDetails;
            }
        }


        public ICommand AllClickCommand
        {
            get
            {
                // Runs AllClick, which resets the display to every loaded record.
                if (_AllClick == null)
                    _AllClick = new RelayCommand(p => this.AllClick());

                return _AllClick;
            }
        }

        public ICommand ValidClickCommand
        {
            get
            {
                // Runs ValidClick, which narrows the display to records that passed every check.
                if (_ValidClick == null)
                    _ValidClick = new RelayCommand(p => this.ValidClick());

                return _ValidClick;
            }
        }

        public ICommand ErrorClickCommand
        {
            get
            {
                // Runs ErrorClick, which narrows the display to records with at least one failed
                // check.
                if (_ErrorClick == null)
                    _ErrorClick = new RelayCommand(p => this.ErrorClick());

                return _ErrorClick;
            }
        }

        // Events 


        private void AllClick()
        {
            // Copies every record of BodyDetailsList into a new collection, so the display stops
            // sharing the instance that ConvertBody assigned; the filters only read the full list
            // and leave it as loaded.
            var data = (from m in BodyDetailsList
                        select m);



            BodyDetailsListDisplay = new System.Collections.ObjectModel.ObservableCollection<BodyDetails>(data);

        }

        private void ValidClick()
        {
            // Keeps only records whose VALID equals true; ConvertBody starts VALID as true and
            // clears it only when a field check fails.
            var data = (from m in BodyDetailsList
                        where m.VALID.Equals(true)
                         select m);

            BodyDetailsListDisplay = new System.Collections.ObjectModel.ObservableCollection<BodyDetails>(data);
        }

        private void ErrorClick()
        {
            // In ConvertBody every failed check both appends to Message and clears VALID, so these
            // are exactly the records whose Message starts with "Error field(s): ".
            var data = (from m in BodyDetailsList
                        where m.VALID.Equals(false)
                         select m);

            BodyDetailsListDisplay = new System.Collections.ObjectModel.ObservableCollection<BodyDetails>(data);
        }

        /// <summary>
        /// Asks the user for a .txt file and only when ShowDialog returns true reads it and
        /// rebuilds the header and body lists; cancelling or closing the dialog leaves the current
        /// lists and display as they were.
        /// </summary>
        private void OpenFileDialog()
        {
            // Create OpenFileDialog 
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Set filter for file extension and default file extension 
            dlg.Filter = "Text files (*.txt)|*.txt";

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();


            // Read and validate the selected file 
            if (result == true)
            {

                try
                {
                    // Read lines fromt the file to get the Header
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(dlg.FileName))
                    {

                        // StreamReader built from a path detects a byte order mark and otherwise
                        // reads the file as UTF-8.
                        string text = sr.ReadToEnd();
                        // Splitting on the two characters separately turns each CRLF into two
                        // breaks with an empty entry between them: "H\r\nB1\r\nB2" gives ["H", "",
                        // "B1", "", "B2"]. ConvertBody skips those empty entries because their
                        // first column is blank, so in a CRLF file the body data begins at
                        // lines[2].
                        string[] lines = text.Split("\r\n".ToCharArray());
                        // take first line which is Header and split it cell by cell with <tab>
                        ConvertHeader(lines, '\t');


                        // validate the remaining lines as the body
                        ConvertBody(lines, '\t');
                    }
                }
                catch (Exception)
                {
                    // Any failure in reading, splitting or converting lands here, so a half-built
                    // BodyDetailsList may remain while the display keeps the previous list.
                    MessageBox.Show("Couldn't Read The File", "Confirmation");
                }
            }
        }

        /// <summary>
        /// Validates lines[0] as the single header record and replaces HeaderDetailsList with a new
        /// collection holding it. Each field sits in its own try block, so a short line reports
        /// every missing column instead of stopping at the first one. Labels collect in Message
        /// separated by tabs, and the last step derives VALID from whether any label was added.
        /// </summary>
        internal void ConvertHeader(string[] lines, char delimiter)
        {
            // String.Split returns at least one element, so cols.Length > 0 holds and a header
            // record is built even from an empty first line, where every field is then reported.
            string[] cols = lines[0].Split(delimiter);

            // ensure that the first element of the collection is not null
            // this avoids the case we are splitting the length of array will be > 0


            HeaderDetailsList = new System.Collections.ObjectModel.ObservableCollection<HeaderDetails>();


            if (cols.Length > 0)
            {
                HeaderDetails hd = new HeaderDetails();
                hd.VALID = true;
                // DEST_ID must be exactly four characters, and spaces count toward that length:
                // "AB12" passes, while "AB1" and four spaces fail.
                hd.DEST_ID = cols[0] != null ? cols[0] : "";

                /**
                **
                **  DEST_ID Validation
                **
                **/
                // Check for constraint violations
                if (cols[0] == null || String.IsNullOrEmpty(cols[0]) || String.IsNullOrWhiteSpace(cols[0]) ||
                        cols[0].Length != 4)
                {
                    hd.Message += "DEST_ID" + "\t";
                }



                /**
                **
                **  ESTB_ID Validation
                **
                **/
                try
                {
                    // The digits-only test uses the trimmed value but the 10-character limit uses
                    // the raw one, so " 123" passes while a 10-digit value with a leading space
                    // fails at 11 characters.
                    hd.ESTB_ID = cols[1] != null ? cols[1] : "";
                    // Check for constraint violations
                    if (cols[1] == null || String.IsNullOrEmpty(cols[1]) || String.IsNullOrWhiteSpace(cols[1]) ||
                           !System.Text.RegularExpressions.Regex.IsMatch(cols[1].Trim(), WholeNumberPattern) ||
                           cols[1].Length > 10)
                    {
                        hd.Message += "ESTB_ID" + "\t";
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    hd.Message += "ESTB_ID" + "\t";
                }





                /**
                **
                **  BANK_ACC Validation
                **
                **/
                try
                {
                    // Exactly 24 characters of any kind; the content itself is not checked.
                    hd.BANK_ACC = cols[2] != null ? cols[2] : "";
                    // Check for constraint violations
                    if (cols[2] == null || String.IsNullOrEmpty(cols[2]) || String.IsNullOrWhiteSpace(cols[2]) ||
                        cols[2].Length != 24)
                    {
                        hd.Message += "BANK_ACC" + "\t";
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    hd.Message += "BANK_ACC" + "\t";
                }




                /**
                **
                **  CCY Validation
                **
                **/
                try
                {
                    // Only the exact string "SAR" passes: there is no trimming or case folding, so
                    // "sar" and "SAR " fail. The label carries the 32A- prefix rather than the
                    // field name.
                    hd.CCY = cols[3] != null ? cols[3] : "";
                    // Check for constraint violations
                    if (cols[3] == null || String.IsNullOrEmpty(cols[3]) || !cols[3].Equals("SAR"))
                    {
                        hd.Message += "32A-CCY" + "\t";
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    hd.Message += "32A-CCY" + "\t";
                }



                /**
                **
                **  VAL Validation
                **
                **/
                try
                {
                    // Exactly eight digits with no trimming: "12345678" passes, while "1234567"
                    // and " 1234567" fail.
                    hd.VAL = cols[4] != null ? cols[4] : "";
                    // Check for constraint violations
                    if (cols[4] == null || String.IsNullOrEmpty(cols[4]) || String.IsNullOrWhiteSpace(cols[4]) ||
                        !System.Text.RegularExpressions.Regex.IsMatch(cols[4], WholeNumberPattern) || cols[4].Length != 8)
                    {
                        hd.Message += "32A-VAL" + "\t";
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    hd.Message += "32A-VAL" + "\t";
                }



                /**
                **
                **  AMT Validation
                **
                **/
                try
                {
                    // Checked against AmountPattern after trimming and with no length limit: "
                    // 1500.00 " passes, "1500." fails.
                    hd.AMT = cols[5] != null ? cols[5] : "";
                    // Check for constraint violations
                    if (cols[5] == null || String.IsNullOrEmpty(cols[5]) || String.IsNullOrWhiteSpace(cols[5]) ||
                        !System.Text.RegularExpressions.Regex.IsMatch(cols[5].Trim(), AmountPattern))
                    {
                        hd.Message += "32A-AMT" + "\t";
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    hd.Message += "32A-AMT" + "\t";
                }



                /**
                **
                **  D_DATE Validation
                **
                **/
                try
                {
                    // Unlike most fields, a blank D_DATE is accepted. A non-blank value needs only
                    // one digit anywhere, because the pattern is unanchored: "x1" passes, "none"
                    // fails. A missing column is still reported by the catch below.
                    hd.D_DATE = cols[6] != null ? cols[6] : "";
                    // Check for constraint violations
                    if (cols[6] != null && !String.IsNullOrEmpty(cols[6]) && !String.IsNullOrWhiteSpace(cols[6])
                       && !System.Text.RegularExpressions.Regex.IsMatch(cols[6], "\\d"))
                    {
                        hd.Message += "D-DATE" + "\t";
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    hd.Message += "D-DATE" + "\t";
                }




                /**
                **
                **  FILE_REF Validation
                **
                **/
                try
                {
                    // Required, and at most 16 characters counting any surrounding spaces.
                    hd.FILE_REF = cols[7] != null ? cols[7] : "";
                    // Check for constraint violations
                    if (cols[7] == null || String.IsNullOrEmpty(cols[7]) || String.IsNullOrWhiteSpace(cols[7]) ||
                        cols[7].Length > 16)
                    {
                        hd.Message += "FILE_REF" + "\t";
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    hd.Message += "FILE_REF" + "\t";
                }




                /**
                **
                **  FILE_REJCDE Validation
                **
                **/
                try
                {
                    // Optional: a blank value passes, and any other value must be exactly six
                    // characters. As with D_DATE, a missing column still fails through the catch.
                    hd.FILE_REJCDE = cols[8] != null ? cols[8] : "";
                    // Check for constraint violations
                    if (cols[8] != null && !String.IsNullOrWhiteSpace(cols[8]) && cols[8].Length != 6)
                    {
                        hd.Message += "FILE_REJCDE" + "\t";
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    hd.Message += "FILE_REJCDE" + "\t";
                }



                /**
                **
                **  MOL_ESTBID Validation
                **
                **/
                // if exception occurs, this means the column doesnt exist 
                // so no need to check the length
                try
                {
                    // The first '-' must sit at index 1 or 2: "1-234" and "12-34" pass, "123-4"
                    // fails, and a value with no dash fails because IndexOf returns -1.
                    hd.MOL_ESTBID = cols[9] != null ? cols[9] : "";
                    // Check for constraint violations
                    if (cols[9] == null || String.IsNullOrEmpty(cols[9]) || (cols[9].IndexOf('-') != 1 && cols[9].IndexOf('-') != 2))
                    {
                        hd.Message += "MOL_ESTBID" + "\t";
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    hd.Message += "MOL_ESTBID" + "\t";
                    hd.VALID = false;
                }

                // VALID is decided here from Message alone, replacing any value assigned earlier.
                // For example, a header failing DEST_ID and CCY ends with Message "Error field(s):
                // DEST_ID\t32A-CCY\t" and VALID false.
                if (String.IsNullOrEmpty(hd.Message))
                {
                    hd.Message = "Valid Header";
                    hd.VALID = true;
                }
                else
                {
                    hd.Message = "Error field(s): " + hd.Message;
                    hd.VALID = false;
                }
                // The collection was replaced before validation, so after each load it holds just
                // this one header.
                HeaderDetailsList.Add(hd);
            }

        }

        /// <summary>
        /// Validates each line after the header as a body record, adds one BodyDetails per line
        /// with a non-blank first column to a new BodyDetailsList, and finally points the display
        /// at that list. Unlike ConvertHeader, each failed check clears VALID as it adds its label.
        /// The cross-field rules (a zero amount on success, the MOL sum) run after the columns they
        /// depend on have been read.
        /// </summary>
        internal void ConvertBody(string[] lines, char delimiter)
        {
            BodyDetailsList = new System.Collections.ObjectModel.ObservableCollection<BodyDetails>();
            // Start from row 1 because row 0 contains the Header
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i];
                // Lines whose first column is blank, including the empty entries left by CRLF
                // splitting, produce neither a record nor an error.
                string[] cols = line.Split(delimiter);

                // ensure that the first element of the collection is not null
                // this avoids the case we are splitting the empty line 
                // the lengeth of the array is > 0 but null value

                if (cols.Length > 0)
                {

                    BodyDetails bd = new BodyDetails();
                    //Record Type (AMT) Validation 
                    if (cols[0] != null && !String.IsNullOrEmpty(cols[0]) &&
                         !String.IsNullOrWhiteSpace(cols[0]))
                    {
                        if (cols[0] != null && !String.IsNullOrEmpty(cols[0]) && !String.IsNullOrWhiteSpace(cols[0]))
                        {
                            // stop at the first record with "-"
                            if (cols[0].Equals("-"))
                            {
                                // A first column of exactly "-" ends the body, and that line and
                                // all lines after it are dropped. No trimming applies, so " -" is
                                // handled as an ordinary record.
                                break;
                            }
                            else
                            {
                                // VALID starts true and each failed check below sets it false. AMT
                                // is stored now but validated later under 32B-AMT, because that
                                // check needs TRN_STATUS.
                                bd.VALID = true;

                                /**
                                **
                                **  AMT Validation
                                **
                                **/
                                bd.AMT = cols[0] != null ? cols[0] : "";


                                /**
                                **
                                **  ACC Validation
                                **
                                **/
                                try
                                {
                                    // ACC, NAME and BANK only need a non-blank value; their
                                    // content and length are not checked.
                                    bd.ACC = cols[1] != null ? cols[1] : "";
                                    // Check for constraint violations
                                    if (cols[1] == null || String.IsNullOrEmpty(cols[1]) ||
                                        String.IsNullOrWhiteSpace(cols[1]))
                                    {
                                        bd.Message += "59-ACC" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "59-ACC" + "\t";
                                    bd.VALID = false;
                                }



                                /**
                                **
                                **  NAME Validation
                                **
                                **/
                                try
                                {
                                    bd.NAME = cols[2] != null ? cols[2] : "";
                                    // Check for constraint violations
                                    if (cols[2] == null || String.IsNullOrEmpty(cols[2]) ||
                                        String.IsNullOrWhiteSpace(cols[2]))
                                    {
                                        bd.Message += "59-NAME" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "59-NAME" + "\t";
                                    bd.VALID = false;
                                }




                                /**
                                **
                                **  BANK Validation
                                **
                                **/
                                try
                                {
                                    bd.BANK = cols[3] != null ? cols[3] : "";
                                    // Check for constraint violations
                                    if (cols[3] == null || String.IsNullOrEmpty(cols[3]) ||
                                        String.IsNullOrWhiteSpace(cols[3]))
                                    {
                                        bd.Message += "57-BANK" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "57-BANK" + "\t";
                                    bd.VALID = false;
                                }


                                /**
                                **
                                **  DET Validation
                                **
                                **/
                                try
                                {
                                    // DET accepts any value, blank included; it is an error only
                                    // when the line is too short to have column 4.
                                    bd.DET = cols[4] != null ? cols[4] : "";
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "DET" + "\t";
                                    bd.VALID = false;
                                }


                                /**
                                **
                                **  RET_CODE Validation
                                **
                                **/
                                try
                                {
                                    // Optional: a blank value passes, and any other value must be
                                    // six characters after trimming, so " ABC123 " passes.
                                    bd.RET_CODE = cols[5] != null ? cols[5] : "";
                                    // Check for constraint violations
                                    if (cols[5] != null && !String.IsNullOrEmpty(cols[5]) &&
                                         !String.IsNullOrWhiteSpace(cols[5]) && cols[5].Trim().Length != 6)
                                    {
                                        bd.Message += "RET_CODE" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "RET_CODE" + "\t";
                                    bd.VALID = false;
                                }


                                /**
                                **
                                **  MOL_BAS Validation
                                **
                                **/
                                try
                                {
                                    // MOL_BAS must be a trimmed amount with at least one nonzero
                                    // digit and at most 12 characters once leading zeros are
                                    // stripped, counting the decimal mark. "000123.45" becomes
                                    // "123.45" (6 characters) and passes, "0.00" fails for lacking
                                    // a 1-9 digit, and "1234567890.12" (13 characters) fails.
                                    // TrimStart runs before Trim, so zeros behind a leading space
                                    // are not stripped.
                                    bd.MOL_BAS = cols[6] != null ? cols[6] : "";
                                    // Check for constraint violations
                                    if (!(cols[6] != null && !String.IsNullOrEmpty(cols[6]) &&
                                        !String.IsNullOrWhiteSpace(cols[6]) &&
                                        System.Text.RegularExpressions.Regex.IsMatch(cols[6].Trim(), AmountPattern) &&
                                        System.Text.RegularExpressions.Regex.IsMatch(bd.MOL_BAS, "[1-9]") && cols[6].TrimStart('0').Trim().Length <= 12))
                                    {
                                        bd.Message += "MOL_BAS" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "MOL_BAS" + "\t";
                                    bd.VALID = false;
                                }


                                /**
                                **
                                **  MOL_HAL Validation
                                **
                                **/
                                try
                                {
                                    // Same rules as MOL_BAS except that zero is allowed, so "0"
                                    // and "0.00" pass here, and likewise for MOL_OEA and MOL_DED.
                                    bd.MOL_HAL = cols[7] != null ? cols[7] : "";
                                    // Check for constraint violations
                                    if (!(cols[7] != null && !String.IsNullOrEmpty(cols[7]) &&
                                        !String.IsNullOrWhiteSpace(cols[7]) &&
                                        System.Text.RegularExpressions.Regex.IsMatch(cols[7].Trim(), AmountPattern) &&
                                        cols[7].TrimStart('0').Trim().Length <= 12))
                                    {
                                        bd.Message += "MOL_HAL" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "MOL_HAL" + "\t";
                                    bd.VALID = false;
                                }


                                /**
                                **
                                **  MOL_OEA Validation
                                **
                                **/
                                try
                                {
                                    bd.MOL_OEA = cols[8] != null ? cols[8] : "";
                                    // Check for constraint violations
                                    if (!(cols[8] != null && !String.IsNullOrEmpty(cols[8]) &&
                                        !String.IsNullOrWhiteSpace(cols[8]) &&
                                        System.Text.RegularExpressions.Regex.IsMatch(cols[8].Trim(), AmountPattern) &&
                                        cols[8].TrimStart('0').Trim().Length <= 12))
                                    {
                                        bd.Message += "MOL_OEA" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "MOL_OEA" + "\t";
                                    bd.VALID = false;
                                }



                                /**
                                **
                                **  MOL_DED Validation
                                **
                                **/
                                try
                                {
                                    bd.MOL_DED = cols[9] != null ? cols[9] : "";
                                    // Check for constraint violations
                                    if (!(cols[9] != null && !String.IsNullOrEmpty(cols[9]) &&
                                        !String.IsNullOrWhiteSpace(cols[9]) &&
                                        System.Text.RegularExpressions.Regex.IsMatch(cols[9].Trim(), AmountPattern) &&
                                        cols[9].TrimStart('0').Trim().Length <= 12))
                                    {
                                        bd.Message += "MOL_DED" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "MOL_DED" + "\t";
                                    bd.VALID = false;
                                }


                                /**
                                **
                                **  MOL_ID Validation
                                **
                                **/
                                try
                                {
                                    // Exactly ten digits after trimming: "0123456789" passes,
                                    // "123456789" fails.
                                    bd.MOL_ID = cols[10] != null ? cols[10] : "";
                                    // Check for constraint violations
                                    if (cols[10] == null || String.IsNullOrEmpty(cols[10]) ||
                                        String.IsNullOrWhiteSpace(cols[10]) ||
                                        !System.Text.RegularExpressions.Regex.IsMatch(cols[10].Trim(), WholeNumberPattern) ||
                                        cols[10].Trim().Length != 10)
                                    {
                                        bd.Message += "MOL_ID" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "MOL_ID" + "\t";
                                    bd.VALID = false;
                                }


                                /**
                                **
                                **  TRN_REF Validation
                                **
                                **/
                                try
                                {
                                    // Required, and at most 16 characters after trimming.
                                    bd.TRN_REF = cols[11] != null ? cols[11] : "";
                                    // Check for constraint violations
                                    if (cols[11] == null || String.IsNullOrEmpty(cols[11]) ||
                                        String.IsNullOrWhiteSpace(cols[11]) || cols[11].Trim().Length > 16)
                                    {
                                        bd.Message += "TRN_REF" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "TRN_REF" + "\t";
                                    bd.VALID = false;
                                }


                                /**
                                **
                                **  TRN_STATUS Validation
                                **
                                **/
                                bool statusflag = true;
                                // statusflag becomes false only when column 12 is missing; a
                                // status that is present but invalid leaves it true. The later
                                // checks test statusflag before reading cols[12], so they never
                                // index past the end of a short line.
                                try
                                {
                                    // The status is trimmed and upper-cased before comparison, so
                                    // "success" and " Fail " are accepted; anything other than
                                    // SUCCESS or FAIL is an error.
                                    bd.TRN_STATUS = cols[12] != null ? cols[12] : "";
                                    // Check for constraint violations
                                    if (cols[12] == null || String.IsNullOrEmpty(cols[12]) ||
                                        String.IsNullOrWhiteSpace(cols[12]) || cols[12].Trim().Length > 8 ||
                                        !new string[2] { "SUCCESS", "FAIL" }.Contains(cols[12].Trim().ToUpper()))
                                    {
                                        bd.Message += "TRN_STATUS" + "\t";
                                        bd.VALID = false;
                                    }
                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "TRN_STATUS" + "\t";
                                    bd.VALID = false;
                                    statusflag = false;
                                }


                                /**
                                **
                                **  32B-AMT Validation
                                **
                                **/
                                // the file cannot contain (success + AMT = 0)
                                if (!(cols[0] != null && !String.IsNullOrEmpty(cols[0]) &&
                                        !String.IsNullOrWhiteSpace(cols[0]) &&
                                        System.Text.RegularExpressions.Regex.IsMatch(cols[0].Trim(), AmountPattern) &&
                                        !(statusflag == true && cols[12].Trim().ToUpper().Equals("SUCCESS") &&
                                         bd.AMT.Equals("0")) && cols[0].TrimStart('0').Trim().Length <= 12))
                                {
                                    // Reached when the trimmed amount fails AmountPattern, when it
                                    // exceeds 12 characters after leading zeros are stripped, or
                                    // when it is exactly "0" on a SUCCESS record. The zero rule
                                    // compares the raw string with "0", and a FAIL record may
                                    // carry "0".
                                    bd.Message += "32B-AMT" + "\t";
                                    bd.VALID = false;
                                }



                                /**
                                **
                                **  TRN_DATE Validation
                                **
                                **/
                                try
                                {
                                    // Required, and at most eight characters after trimming; the
                                    // value is not parsed as a date.
                                    bd.TRN_DATE = cols[13] != null ? cols[13] : "";
                                    // Check for constraint violations
                                    if (cols[13] == null || String.IsNullOrEmpty(cols[13]) ||
                                        String.IsNullOrWhiteSpace(cols[13]) || cols[13].Trim().Length > 8)
                                    {
                                        bd.Message += "TRN_DATE" + "\t";
                                        bd.VALID = false;
                                    }

                                }
                                catch (IndexOutOfRangeException)
                                {
                                    bd.Message += "TRN_DATE" + "\t";
                                    bd.VALID = false;
                                }


                                // Conditions to calculate and compare MOL_BAS + MOL_HAL + MOL_OEA - MOL_DED with AMT
                                if (statusflag == true && cols[12].Trim().ToUpper().Equals("SUCCESS") &&
                                       System.Text.RegularExpressions.Regex.IsMatch(bd.MOL_BAS, AmountPattern) &&
                                        System.Text.RegularExpressions.Regex.IsMatch(bd.MOL_HAL, AmountPattern) &&
                                        System.Text.RegularExpressions.Regex.IsMatch(bd.MOL_DED, AmountPattern) &&
                                        System.Text.RegularExpressions.Regex.IsMatch(bd.MOL_OEA, AmountPattern) &&
                                        System.Text.RegularExpressions.Regex.IsMatch(bd.AMT, AmountPattern))
                                {
                                    // Only numbers reach Convert.ToDecimal, which reads them in
                                    // the current culture.
                                    if (Convert.ToDecimal(bd.AMT) != Convert.ToDecimal(bd.MOL_BAS) +
                                        Convert.ToDecimal(bd.MOL_HAL) + Convert.ToDecimal(bd.MOL_OEA) -
                                         Convert.ToDecimal(bd.MOL_DED))
                                    {
                                        // Only SUCCESS records whose five amounts all match
                                        // AmountPattern as stored, untrimmed, are summed, so
                                        // values with surrounding spaces skip this comparison. A
                                        // record with a status present has at least 13 columns, so
                                        // every MOL field was assigned above. Example: AMT 1500
                                        // with MOL_BAS 1000, MOL_HAL 300, MOL_OEA 250 and MOL_DED
                                        // 50 gives 1000 + 300 + 250 - 50 = 1500 and passes, while
                                        // AMT 1400 adds this message.
                                        bd.Message += "32B-AMT doesnt equal MOL_BAS + MOL_HAL + MOL_OEA - MOL_DED" + "\t";
                                        bd.VALID = false;
                                    }
                                }



                                // VALID is not recomputed here, so it keeps whatever the checks
                                // set; a record with no failed checks ends as "Valid Record" with
                                // VALID still true.
                                if (String.IsNullOrEmpty(bd.Message))
                                {
                                    bd.Message = "Valid Record";
                                }
                                else
                                {
                                    bd.Message = "Error field(s): " + bd.Message;
                                }

                                // Only records that reach this point are added, so blank lines and
                                // lines from the "-" marker onward leave nothing in the list.
                                BodyDetailsList.Add(bd);
                            }
                        }
                    }
                }
            }

            // The display shares this same collection until a filter command replaces it with a
            // copy; any earlier filtered view is dropped on each load.
            BodyDetailsListDisplay = BodyDetailsList;

        }

        /// <summary>
        /// Appends a HeaderDetails with DEST_ID "Test" and every other field at its default to the
        /// current header list. Unlike ConvertHeader, it doesn't replace the collection, so each
        /// run adds one more item.
        /// </summary>
        private void FillHeader()
        {
            HeaderDetails Hd = new HeaderDetails();
            Hd.DEST_ID = "Test";

            HeaderDetailsList.Add(Hd);

        }

        #region Properties
        /// <summary>
        /// Starts as an empty collection, so the list exists before any file is loaded;
        /// ConvertHeader assigns a new one on each load.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<HeaderDetails> _HeaderDetailsList = new System.Collections.ObjectModel.ObservableCollection<HeaderDetails>();
        public System.Collections.ObjectModel.ObservableCollection<HeaderDetails> HeaderDetailsList
        {
            get { return _HeaderDetailsList; }
            set
            {
                // The notification is raised only when a different collection instance is
                // assigned; adding to or removing from the current instance is reported through
                // the collection's own change events instead.
                if (_HeaderDetailsList != value)
                {
                    _HeaderDetailsList = value;
                    this.RaisePropertyChanged("HeaderDetailsList");
                }
            }
        }


        
        /// <summary>
        /// Holds the full result of the last load; the filter commands read from it but never
        /// change it.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<BodyDetails> _BodyDetailsList = new System.Collections.ObjectModel.ObservableCollection<BodyDetails>();
        public System.Collections.ObjectModel.ObservableCollection<BodyDetails> BodyDetailsList
        {
            get { return _BodyDetailsList; }
            set
            {
                if (_BodyDetailsList != value)
                {
                    _BodyDetailsList = value;
                    this.RaisePropertyChanged("BodyDetailsList");
                }
            }
        }

        /// <summary>
        /// The body records meant for display: after a load, the same instance as BodyDetailsList;
        /// after the All, Valid or Error command, a filtered copy.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<BodyDetails> _BodyDetailsListDisplay = new System.Collections.ObjectModel.ObservableCollection<BodyDetails>();
        public System.Collections.ObjectModel.ObservableCollection<BodyDetails> BodyDetailsListDisplay
        {
            get { return _BodyDetailsListDisplay; }
            set
            {
                if (_BodyDetailsListDisplay != value)
                {
                    _BodyDetailsListDisplay = value;
                    this.RaisePropertyChanged("BodyDetailsListDisplay");
                }
            }
        }

        #endregion
    }
}
