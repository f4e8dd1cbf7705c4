/*
 * Reads a line-based settings file that sits next to the entry assembly and turns each tagged
 * section of it into a generated PHP file under an output directory. po parses the fixed header
 * lines, then loops over blocks tagged "<sheet_file_out>", "<index_file_out>" or
 * "<association_file_out>". Each block fills private fields and then calls the matching writer, so
 * those fields are the state shared between the parser and the writers. Each writer adds its file
 * name to output_files, which congratulations shows afterwards, and del_etc_data removes the
 * settings file. The app.charge flag decides which query parameters and which link and banner
 * blocks the generated PHP contains.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace Excel_to_HTML {
    /// <summary>
    /// Create the object, set app and ipath, then call po. Call congratulations and del_etc_data
    /// only after po, because they read state that po fills: output_files, the app fields, and the
    /// settings file path.
    /// </summary>
    public class php_output {
        private const string commercial="<a Href=\"http://ck.jp.ap.valuecommerce.com/servlet/referral?sid=YOUR_SID&pid=YOUR_PID\" target=\"_blank\" ><img Src=\"http://ad.jp.ap.valuecommerce.com/servlet/gifbanner?sid=YOUR_SID&pid=YOUR_PID\" Border=\"0\"></a>";
        /// <summary>
        /// Generated sheet pages echo this markup inside a single-quoted PHP literal when
        /// app.charge is false and the carrier value is 3. The markup itself contains no single
        /// quotes, so it can be embedded without escaping.
        /// </summary>
        private const string commercial_m="<a Href=\"http://j.vcads.com/servlet/referral?vs=YOUR_VS&vp=YOUR_VP\" >ソフトバンク　オンラインショップv</a><img Src=\"http://j.vcads.com/servlet/gifbanner?vs=YOUR_VS&vp=YOUR_VP\" height=\"1\" width=\"1\" Border=\"0\">";
        /// <summary>
        /// Must be assigned before po runs, because every writer reads app.charge and app.UTRUE
        /// from it.
        /// </summary>
        public etoc app;
        /// <summary>
        /// Path relative to the directory of the entry assembly. po reads this file and
        /// del_etc_data deletes the same file.
        /// </summary>
        public string ipath;    //入力元ﾌｧｲﾙﾊﾟｽ
        /// <summary>
        /// Taken from the first line of the settings file. Output file names are appended to it by
        /// plain string concatenation, so it must already end with a directory separator.
        /// </summary>
        private string opath;   //出力先ﾌｧｲﾙﾊﾟｽ
        /// <summary>
        /// Prefix that the generated index page puts before the URL-encoded sheet name and ".php"
        /// in its include_once call.
        /// </summary>
        private string php_url; //科目ﾌｧｲﾙURL
        //index.php用
        private string association_file_name;
        /// <summary>
        /// Link target used in the generated index page for the TOP link and for every category
        /// link and page link.
        /// </summary>
        private string association_file_url;
        /// <summary>
        /// The generated association page includes this target with the forwarded query string
        /// appended to it.
        /// </summary>
        private string index_file_url;
        private string index_file_name;
        /// <summary>
        /// Raw PHP lines written verbatim into the index page. The generated code reads $sheet,
        /// $stitle, $scat and $sindex without assigning them, so they must be defined here or in
        /// the category block. The value keeps its contents across index blocks until one replaces
        /// it.
        /// </summary>
        private string index_file_sdata=""; //ﾄﾞｯﾄ(.)付き表科目属性
        /// <summary>
        /// When this stays empty, index_file_out writes the single assignment "$clnk[0] = 999;" in
        /// its place.
        /// </summary>
        private string index_file_cdata="";
        //ファイル出力
        private string output_files;
        //科目別phpﾌｧｲﾙ用変数
        private ArrayList rd;   //行属性ﾃﾞｰﾀ
        /// <summary>
        /// Used as the output file name with ".php" appended.
        /// </summary>
        private string sheet_file_name; //科目別phpﾌｧｲﾙ名
        private string sheet_subject;   //ｼｰﾄ名
        private string sheet_sub_out;   //科目名出力方法
        /// <summary>
        /// Raw PHP written verbatim into the sheet page. Unlike rd, this field is not reset between
        /// sheet blocks, so a block without a cell section reuses the previous value.
        /// </summary>
        private string sheet_cell_data; //セル属性ﾃﾞｰﾀ
        /// <summary>
        /// Parsed with int.Parse and long.Parse. A non-numeric value throws FormatException, which
        /// sheet_file_out catches.
        /// </summary>
        private string sheet_rows;      //行数
        private string sheet_lines;     //列数
        private string sheet_t_det_flg; //HTML表の設定有無
        /// <summary>
        /// Written unquoted into the generated PHP as the default of $w, so it must be a valid PHP
        /// expression, such as a number.
        /// </summary>
        private string sheet_t_w;       //値指定
        /// <summary>
        /// Written inside single quotes as the default of $a. The generated code turns any value
        /// other than 't' into 'l'.
        /// </summary>
        private string sheet_t_a;       //値指定
        /// <summary>
        /// Written unquoted, both as $b and as the border attribute of the table that choice_print
        /// builds.
        /// </summary>
        private string sheet_t_b;       //値指定
        /// <summary>
        /// Raw PHP written after the query handling. Like the cell data, it keeps its value from an
        /// earlier block when a block omits it.
        /// </summary>
        private string sheet_t_data;    //HTML表属性ﾃﾞｰﾀ
        /// <summary>
        /// Passed through int.Parse before use, so a non-integer value fails the whole sheet file.
        /// </summary>
        private string sheet_border;    //枠線
        private string sheet_table_location;//table詳細
        /// <summary>
        /// Compared with app.UTRUE. When they are equal, choice_print is generated in its
        /// colspan-aware form and is forced to layout 'l'.
        /// </summary>
        private string sheet_trflg;     //<tr>の使用制限
        /// <summary>
        /// Becomes $coln in choice_print, the total column count that colspans are computed from.
        /// </summary>
        private string sheet_tdidx;     //列数
        /// <summary>
        /// Inserted literally as the upper bound of the per-column loops in choice_print.
        /// </summary>
        private string sheet_trn;       //行数

        /// <summary>
        /// These five fields come from lines two to six of the settings file, in this order, and
        /// appear in headers, footer links and the completion message.
        /// </summary>
        private string app_name;        //アプリ名
        private string app_version;     //version
        private string app_date;        //公開日
        private string app_url;         //URL
        private string app_copyright;   //著作権

        /// <summary>
        /// Initialises nothing. Every field is filled by po or set by the caller.
        /// </summary>
        public php_output() {
        }

        /// <summary>
        /// Returns false only when opening or parsing the settings file throws. Each writer catches
        /// its own exceptions, so a failed output file still lets po return true.
        /// </summary>
        public bool po() {

            StreamReader Sr = null;
            string reader = null;

            // The settings file is located relative to the entry assembly's folder, not relative
            // to the current working directory.
            Assembly assm = Assembly.GetEntryAssembly();

            try {
                // Both reading here and the writers use Encoding.Default, so the text keeps the
                // same encoding from the settings file to the PHP files.
                using (Sr = new System.IO.StreamReader(System.IO.Path.GetDirectoryName(assm.Location) + "\\" + ipath, Encoding.Default)) {
                    // Six header lines must come first, in this fixed order. A missing line leaves
                    // the field null.
                    opath = Sr.ReadLine();  //処理先ﾃﾞｨﾚｸﾄﾘ
                    app_name = Sr.ReadLine();
                    app_version = Sr.ReadLine();
                    app_date = Sr.ReadLine();
                    app_url = Sr.ReadLine();
                    app_copyright = Sr.ReadLine();

                    // Peek returns -1 at the end of the stream, so each pass reads one tag line
                    // until the file is used up.
                    while (0 <= Sr.Peek()) {
                        reader = Sr.ReadLine();
                        // A line that matches no tag shows a message box and is skipped, so each
                        // stray line produces its own message and parsing continues with the next
                        // line.
                        switch (reader) {
                            // Layout of a sheet block: file name, subject and subject-output flag,
                            // then the rows, cell and table sections in that order, eleven fixed
                            // value lines, and one closing line.
                            case "<sheet_file_out>":
                                sheet_file_name = Sr.ReadLine();
                                sheet_subject = Sr.ReadLine();
                                sheet_sub_out = Sr.ReadLine();
                                // This line is consumed whether or not it is "<rows_data>". If the
                                // tag is missing, rd stays empty and the line is lost.
                                reader = Sr.ReadLine();
                                rd = new ArrayList();
                                if (reader == "<rows_data>") {
                                    // Each entry takes two lines. The first pair is read before
                                    // the closing tag is checked, so the section must contain at
                                    // least one pair.
                                    rd.Add(new row_data(Sr.ReadLine(), Sr.ReadLine()));
                                    reader = Sr.ReadLine();
                                    // The Peek test ends the loop at end of file even when the
                                    // closing tag never appears, because ReadLine then returns
                                    // null, which never equals the tag.
                                    while (0 <= Sr.Peek() && reader != "</rows_data>") {
                                        rd.Add( new row_data(reader, Sr.ReadLine()));
                                        reader = Sr.ReadLine();
                                    }
                                }

                                // The three sections are read strictly in sequence. Each check
                                // consumes one line, so a missing section shifts every later read
                                // by one line.
                                reader = Sr.ReadLine();
                                if (reader == "<sheet_cell_data>") {
                                    // Every stored line gets "\n" appended. The first line is
                                    // taken before the closing tag is looked for, so the section
                                    // must contain at least one line.
                                    sheet_cell_data = Sr.ReadLine() + "\n";
                                    reader = Sr.ReadLine();
                                    while (0 <= Sr.Peek() && reader != "</sheet_cell_data>") {
                                        sheet_cell_data = sheet_cell_data + reader + "\n";
                                        reader = Sr.ReadLine();
                                    }
                                }
                                reader = Sr.ReadLine();
                                if (reader == "<sheet_t_data>") {
                                    sheet_t_data = Sr.ReadLine() + "\n";
                                    reader = Sr.ReadLine();
                                    while (0 <= Sr.Peek() && reader != "</sheet_t_data>") {
                                        sheet_t_data = sheet_t_data + reader + "\n";
                                        reader = Sr.ReadLine();
                                    }
                                }

                                // Eleven single-line values follow in this fixed order, with no
                                // tags between them.
                                sheet_rows = Sr.ReadLine();
                                sheet_lines = Sr.ReadLine();
                                sheet_border = Sr.ReadLine();
                                sheet_table_location = Sr.ReadLine();
                                sheet_t_det_flg = Sr.ReadLine();
                                sheet_t_w = Sr.ReadLine();
                                sheet_t_a = Sr.ReadLine();
                                sheet_t_b = Sr.ReadLine();
                                sheet_trflg = Sr.ReadLine();
                                sheet_tdidx = Sr.ReadLine();
                                sheet_trn = Sr.ReadLine();
                                // The line after the values is read and discarded. The block's
                                // closing line is expected here.
                                reader = Sr.ReadLine();

                                // Writes the sheet page immediately, while the fields still hold
                                // this block's values. A later block overwrites them.
                                sheet_file_out(opath);
                                break;
                            // Layout of an index block: output file name, association URL,
                            // sheet-page URL prefix, a "<sheet_data>" section, a "<category_data>"
                            // section, and one closing line.
                            case "<index_file_out>":
                                index_file_name = Sr.ReadLine();
                                association_file_url = Sr.ReadLine();
                                php_url = Sr.ReadLine();
                                reader = Sr.ReadLine();

                                if (reader == "<sheet_data>") {
                                    index_file_sdata = Sr.ReadLine() + "\n";
                                    reader = Sr.ReadLine();
                                    while (0 <= Sr.Peek() && reader != "</sheet_data>") {
                                        index_file_sdata = index_file_sdata + reader + "\n";
                                        reader = Sr.ReadLine();
                                    }
                                }
                                // As in the sheet block, this line is consumed even when it is not
                                // the category tag.
                                reader = Sr.ReadLine();
                                if (reader == "<category_data>"){
                                    index_file_cdata=Sr.ReadLine() + "\n";
                                    reader = Sr.ReadLine();
                                    while(0 <= Sr.Peek() && reader != "</category_data>"){
                                        index_file_cdata=index_file_cdata + reader + "\n";
                                        reader = Sr.ReadLine();
                                    }
                                }
                                // Trailing closing line, read and discarded.
                                reader = Sr.ReadLine();

                                index_file_out(opath);
                                break;
                            // An association block has only two value lines and a closing line,
                            // and no nested sections.
                            case "<association_file_out>":
                                association_file_name = Sr.ReadLine();
                                index_file_url = Sr.ReadLine();
                                reader = Sr.ReadLine();
                                association_file_out(opath);
                                break;
                            default:
                                // The block is not recognised. Only this single line is skipped.
                                MessageBox.Show("予期せぬエラー：etoh.exe ReadLine");
                                break;
                        }
                    }
                }
            }
            catch (Exception excep) {
                // Only the exception's type name is shown, for example
                // System.IO.FileNotFoundException when the settings file is missing. The message
                // text is not shown.
                MessageBox.Show(excep.GetType().FullName);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lists output_files and shows app_name and app_url, so call it after po has filled them.
        /// </summary>
        public void congratulations() {
            MessageBox.Show("＞   Congratulations!   ＜\n処理が完了しました。\n以下のPHPソースが生成されましたので、ご確認ください。\n\n" + output_files + "\nサーバーへの登録手順について知りたい方は、以下のサイトにアクセスして下さい。\n▼ " + app_name + " ホームページ\n" + app_url);
        }

        /// <summary>
        /// Writes opath + sheet_file_name + ".php" and replaces any existing file. The generated
        /// page detects the carrier, includes the cell and table PHP, handles the query parameters,
        /// and calls normal_print or choice_print. The print functions are defined after these
        /// calls. All print code is emitted only when sheet_rows is greater than zero.
        /// </summary>
        private void sheet_file_out(string s) {

            StreamWriter Sw = null;

            //outputﾌｧｲﾙ生成
            try {



                long indexI;
                long indexJ;

                // Passing false overwrites the file. The using block disposes the writer, and so
                // flushes it, even when an exception leaves the page incomplete.
                using (Sw = new StreamWriter(opath + sheet_file_name + ".php", false, Encoding.Default)) {
                    // This header sits outside the PHP block, so the server sends it to the
                    // browser unchanged as an HTML comment.
                    Sw.WriteLine("<!--");
                    Sw.WriteLine("==================================================");
                    Sw.WriteLine("= " + app_name + " " + app_version + " " + app_date + "      =");
                    Sw.WriteLine("= " + app_url + "                  =");
                    Sw.WriteLine("= Excel表からHTML文を表示するPHPを生成するツール =");
                    Sw.WriteLine("= i-mode/ezWeb/Softbank携帯での表示方法が設定可  =");
                    Sw.WriteLine("= " + app_copyright + "                             =");
                    Sw.WriteLine("==================================================");
                    Sw.WriteLine("//-->");
                    Sw.WriteLine("");
                    Sw.WriteLine("<?php");
                    //キャリアチェック
                    Sw.WriteLine("    //キャリアチェック 0=PC 1=imode 2=ezWeb 3=Yahoo");
                    // Generated carrier detection: if the user agent's first '/'-separated segment
                    // is 'Mozilla', the value is 0. Otherwise the three regular expressions are
                    // tried in order and give 1, 2 or 3, with 0 when none matches.
                    Sw.WriteLine("    $ua = explode(\"/\", getenv('HTTP_USER_AGENT'));");
                    Sw.WriteLine("    if($ua[0] == 'Mozilla'){");
                    Sw.WriteLine("        $career = 0;");
                    Sw.WriteLine("    } else {");
                    Sw.WriteLine("        if(ereg('DoCoMo', $_SERVER['HTTP_USER_AGENT'])){ $career = 1; } //i-mode");
                    Sw.WriteLine("        else if(ereg('UP.Browser', $_SERVER['HTTP_USER_AGENT'])){ $career = 2; } //ezWeb");
                    Sw.WriteLine("        else if(ereg('J-PHONE|Vodafone|SoftBank', $_SERVER['HTTP_USER_AGENT'])){ $career = 3; } //Yahoo!");
                    Sw.WriteLine("        else { $career = 0; }");
                    Sw.WriteLine("    }");

                    // A "career" query parameter overrides the detected value. The generated index
                    // page uses this when it includes the sheet page.
                    Sw.WriteLine("    $tcareer     = $_GET['career'];");
                    Sw.WriteLine("    if( $tcareer != null){ $career = $tcareer; }");
                    Sw.WriteLine("");
                    
                    // Cell data is written before any use of $data, $cpf or $lines. Those
                    // variables, along with $trcpf, $trdata, $tdata and $tpiey, are read by the
                    // generated code but never assigned in it.
                    Sw.Write(sheet_cell_data);
                    Sw.WriteLine("");
                    //処理方法指定
                    Sw.WriteLine("    $t      = $_GET['t'];");
                    Sw.WriteLine("    $tn     = $_GET['tn'];");
                    Sw.WriteLine("    if(( $t == null) and ( $tn == null)){ $tflg = false; } else { $tflg = true; }");
                    Sw.WriteLine("    if(( $t == null) and ( $tn != null)){ $t = 0; }");
                    Sw.WriteLine("    if(( $t != null) and ( $tn == null)){ $tn = 1; }");
                    Sw.WriteLine("    $w      = $_GET['w'];");
                    Sw.WriteLine("    if( $w == null){ $w = " + sheet_t_w + "; }");
                    Sw.WriteLine("    $a      = $_GET['a'];");
                    Sw.WriteLine("    if( $a == null){ $a = '" + sheet_t_a + "'; }");
                    // Any value other than 't' is treated as 'l', so choice_print only ever sees
                    // these two layouts.
                    Sw.WriteLine("    if( $a != 't'){ $a = 'l'; }");
                    Sw.WriteLine("    $b = " + sheet_t_b + ";");
                    //値指定
                    if (app.charge) {
                        Sw.WriteLine("    $sp      = $_GET['sp'];");
                        Sw.WriteLine("    if( $sp != null){");
                        // $data and $lines must already be defined at this point, so they have to
                        // come from the cell data rather than from the table data written below.
                        Sw.WriteLine("        $sp = primary_key_search($sp,$data[0][$career],$lines);");
                        Sw.WriteLine("        if( $sp >= 0){");
                        Sw.WriteLine("            $t = $sp; $tn = 1; $tflg = true;");
                        Sw.WriteLine("        }");
                        Sw.WriteLine("    }");
                    }

                    Sw.WriteLine("");
                    Sw.WriteLine(sheet_t_data);
                    Sw.WriteLine("");

                    // Without app.charge, carrier 3 gets the commercial_m markup and a rule before
                    // the table.
                    if (!app.charge) {
                        Sw.WriteLine("    if( $career == 3 ){ // Yahoo!");
                        Sw.WriteLine("        echo '" + commercial_m + "<br><hr>';");
                        Sw.WriteLine("    }");
                    }
                    // int.Parse also rejects a non-numeric row count. The resulting
                    // FormatException is caught below, and the file name is then not added to
                    // output_files.
                    if (int.Parse(sheet_rows) > 0) {
                        // Table mode prints through choice_print only if $tpiey is truthy for this
                        // carrier. Otherwise table mode prints nothing. Without table mode,
                        // normal_print receives one argument per column.
                        Sw.WriteLine("    if( $tflg ){");
                        Sw.WriteLine("        if( $tpiey[$career] ){");
                        Sw.WriteLine("            choice_print($career,$lines,$trcpf,$trdata,$t,$tn,$w,$a,$tdata);");
                        Sw.WriteLine("        }");
                        Sw.WriteLine("    } else {");
                        Sw.WriteLine("        normal_print($career,$lines,$cpf,$data[0][$career]");
                        // Emits one argument per extra column, each on its own line. For example,
                        // sheet_rows=3 gives the arguments $data[0][$career], $data[1][$career]
                        // and $data[2][$career].
                        for (indexI = 1; indexI < long.Parse(sheet_rows); indexI++) {
                            Sw.WriteLine(",$data[" + indexI + "][$career]");
                        }
                        Sw.WriteLine(");");
                        Sw.WriteLine("    }");
                    }

                    //引数不定関数定義///////////////////////////////
                    //値検索用関数定義
                    if (app.charge && int.Parse(sheet_rows) > 0) {
                        Sw.WriteLine("function primary_key_search($sp,$data,$lines){");
                        Sw.WriteLine("    $ret = -1;");
                        Sw.WriteLine("    for($indexI = 0; $indexI < $lines; $indexI++){");
                        Sw.WriteLine("        if( $sp == $data[$indexI][1] ){");
                        Sw.WriteLine("            $ret = $indexI;");
                        Sw.WriteLine("            break;");
                        Sw.WriteLine("        }");
                        Sw.WriteLine("    }");
                        Sw.WriteLine("    return $ret;");
                        Sw.WriteLine("}");
                    }
                    //単純出力用関数定義
                    if (int.Parse(sheet_rows) > 0) {
                        // The parameter list mirrors the call above: $data_0 through
                        // $data_(sheet_rows-1).
                        Sw.WriteLine("function normal_print($career,$lines,$cpf,$data_0");
                        for (indexI = 1; indexI < long.Parse(sheet_rows); indexI++) {
                            Sw.WriteLine(",$data_" + indexI);
                        }
                        Sw.WriteLine("){");
                        Sw.WriteLine("");
                        Sw.WriteLine("    if( $career == 0 ){");
                        // The border is validated by int.Parse, while sheet_table_location is
                        // inserted as raw attribute text inside the generated single-quoted echo.
                        Sw.WriteLine("        echo '<table border=\"" + int.Parse(sheet_border) + "\" " + sheet_table_location + " ><tr>';");

                        // A heading row is written only when sheet_sub_out equals app.UTRUE. It
                        // gets one <th> for each rd entry whose bd equals app.UTRUE, and the title
                        // is placed inside a double-quoted PHP string.
                        if (sheet_sub_out == app.UTRUE) {
                            for (indexI = 0; indexI < int.Parse(sheet_rows); indexI++) {
                                // If rd has fewer entries than sheet_rows, this throws
                                // ArgumentOutOfRangeException, which the catch below reports.
                                row_data indexR = rd[(int)indexI] as row_data;
                                if (indexR.bd == app.UTRUE) {
                                    Sw.WriteLine("        echo \"<th>" + indexR.title + "</th>\\n\";");
                                }
                            }
                            Sw.WriteLine("        echo \"</tr>\\n\";");
                        }
                        Sw.WriteLine("    }");
                        Sw.WriteLine("    for($indexI = 0; $indexI < $lines; $indexI++){");
                        Sw.WriteLine("        if( $career == 0 ){");
                        Sw.WriteLine("            echo \"<tr>\\n\";");
                        Sw.WriteLine("        }");
                        // For each column J, the generated code prints the row only if
                        // $cpf[J][$career] is true. The cell text is the concatenation of elements
                        // [0], [1] and [2] of $data_J[$indexI], wrapped in <td> for carrier 0.
                        for (indexJ = 0; indexJ < int.Parse(sheet_rows); indexJ++) {
                            Sw.WriteLine("        if($cpf[" + indexJ + "][$career] == true){");
                            Sw.WriteLine("            if( $career == 0 ){");
                            Sw.WriteLine("                echo \"<td>\";");
                            Sw.WriteLine("            }");
                            Sw.WriteLine("            echo $data_" + indexJ + "[$indexI][0] . $data_" + indexJ + "[$indexI][1] . $data_" + indexJ + "[$indexI][2] . \"\\n\";");
                            Sw.WriteLine("            if( $career == 0 ){");
                            Sw.WriteLine("                echo \"</td>\";");
                            Sw.WriteLine("            }");
                            Sw.WriteLine("        }");
                        }
                        Sw.WriteLine("");
                        // Carrier 0 ends each data row with </tr>. Other carriers separate rows
                        // with <br>.
                        Sw.WriteLine("        if( $career == 0 ){");
                        Sw.WriteLine("            echo \"</tr>\\n\";");
                        Sw.WriteLine("        } else {");
                        Sw.WriteLine("            echo \"<br>\\n\";");
                        Sw.WriteLine("        }");
                        Sw.WriteLine("    }");
                        Sw.WriteLine("    if( $career == 0 ){");
                        Sw.WriteLine("        echo \"</table>\\n\";");
                        Sw.WriteLine("    }");

                        // Without app.charge, the generated function adds a text link for every
                        // carrier and, for carrier 0 only, a 120×120 iframe banner.
                        if (!app.charge) {
                            Sw.WriteLine("    if( $career == 0 ){");
                            Sw.WriteLine("        echo \"<font color='#FF0000' ><a href='http://www.tool-maker.example/Excel_to_HTML/'>[ホームページ作成支援]Excel編集した表をPC/携帯で表示設定してウェブにアップするソフト by ｢" + app_name + " " + app_version + "｣</a></font><br>\\n\";");
                            Sw.WriteLine("    } else {");
                            Sw.WriteLine("        echo \"<font color='#FF0000' ><a href='http://www.tool-maker.example/Excel_to_HTML/'>[" + app_name + " " + app_version + "]</a></font>\\n\";");
                            Sw.WriteLine("    }");
                            Sw.WriteLine("    if( $career == 0 ){");
                            Sw.WriteLine("        echo \"<IFRAME frameBorder='0' allowTransparency='true' height='120' width='120' marginHeight='0' scrolling='no' src='http://ad.jp.ap.valuecommerce.com/servlet/htmlbanner?sid=YOUR_SID&pid=YOUR_PID' MarginWidth='0'><script Language='javascript' Src='http://ad.jp.ap.valuecommerce.com/servlet/jsbanner?sid=YOUR_SID&pid=YOUR_PID'></script><noscript><a Href='http://ck.jp.ap.valuecommerce.com/servlet/referral?sid=YOUR_SID&pid=YOUR_PID' target='_blank' ><img Src='http://ad.jp.ap.valuecommerce.com/servlet/gifbanner?sid=YOUR_SID&pid=YOUR_PID' height='120' width='120' Border='0'></a></noscript></IFRAME>\\n\";");
                            Sw.WriteLine("    }");
                        }

                        Sw.WriteLine("}");
                        Sw.WriteLine("");
                    }
                    //表拡張用関数定義
                    if (int.Parse(sheet_rows) > 0) {
                        // Generated function that prints rows $t through $t+$tn-1 from $trdata,
                        // with each column's marker in $tchr. Layout 'l' makes one table row per
                        // data row, and layout 't' puts every data row into cells of a single row.
                        Sw.WriteLine("function choice_print($career,$lines,$trcpf,$trdata,$t,$tn,$w,$a,$tchr){");

                        Sw.WriteLine("    $coln = " + sheet_tdidx + ";");
                        if (sheet_trflg == app.UTRUE) {
                            Sw.WriteLine("    $a = \"l\";");
                        }

                        // Clamps the count to the rows that exist. For example, lines=10, t=8 and
                        // tn=5 give tn=2, so rows 8 and 9 print.
                        Sw.WriteLine("    if( $tn + $t > $lines ){");
                        Sw.WriteLine("        $tn = $lines - $t;");
                        Sw.WriteLine("    }");
                        Sw.WriteLine("    if( $a == 't' ){");
                        Sw.WriteLine("        $atflg = true;");
                        // In layout 't' the width grows with the number of shown rows. For
                        // example, w=100 and tn=3 give a table width of 300. $atflg marks the
                        // first cell, so that only that cell opens the <tr>.
                        Sw.WriteLine("        $w = $tn * $w;");
                        Sw.WriteLine("    } else {");
                        Sw.WriteLine("        $atflg = false;");
                        Sw.WriteLine("    }");
                        Sw.WriteLine("");
                        Sw.WriteLine("    if( $career == 0 ){");
                        // A width of 0 omits the attribute. Because $w comes from the query
                        // string, it is escaped with htmlspecialchars before output.
                        Sw.WriteLine("        if( $w != 0 ){");
                        Sw.WriteLine("            echo '<table border=\"" + sheet_t_b + "\" width=\"' . htmlspecialchars($w, ENT_QUOTES) . '\">';");
                        Sw.WriteLine("        } else {");
                        Sw.WriteLine("            echo '<table border=\"" + sheet_t_b + "\">';");
                        Sw.WriteLine("        }");
                        Sw.WriteLine("    }");
                        Sw.WriteLine("");
                        Sw.WriteLine("    for($indexI = $t; $indexI < $tn + $t; $indexI++){");
                        Sw.WriteLine("        if( $career == 0 ){");
                        Sw.WriteLine("            if(( $a == 't' ) and ( $atflg == true )){");
                        Sw.WriteLine("                echo \"<tr><td>\\n\";");
                        Sw.WriteLine("                $atflg = false;");
                        Sw.WriteLine("            } else if( $a == 't') {");
                        Sw.WriteLine("                echo \"<td>\\n\";");
                        Sw.WriteLine("            } else {");
                            // With trflg, the code scans the first $coln markers. If '<tr>' comes
                            // before any '<td>', the opening cell spans all $coln columns and
                            // $colnt=$coln. If '<td>' comes first, $colnt=$coln-1 cells remain for
                            // the row.
                            if (sheet_trflg == app.UTRUE) {
                            Sw.WriteLine("                $kindex_o = '';");
                            Sw.WriteLine("                for($indexK = 0; $indexK < $coln ; $indexK++){");
                            Sw.WriteLine("                    if( $tchr[$indexK] == '<tr>'){");
                            Sw.WriteLine("                        $kindex_o = ' colspan=\"' . $coln . '\"';");
                            Sw.WriteLine("                        $colnt = $coln;");
                            Sw.WriteLine("                        break;");
                            Sw.WriteLine("                    }");
                            Sw.WriteLine("                    if( $tchr[$indexK] == '<td>'){");
                            Sw.WriteLine("                        $colnt = $coln - 1;");
                            Sw.WriteLine("                        break;");
                            Sw.WriteLine("                    }");
                            Sw.WriteLine("                }");
                            }
                        Sw.WriteLine("                echo \"<tr><td\" . $kindex_o . \">\\n\";");
                        Sw.WriteLine("            }");
                        Sw.WriteLine("        }");
                        // Each enabled column switches on its marker. '<td>' closes the cell and
                        // opens the next one in the same row, '<tr>' starts a new table row, and
                        // any other marker is printed as text after the value.
                        Sw.WriteLine("        for( $indexJ = 0 ; $indexJ < " + sheet_trn + " ; $indexJ++ ){");
                        Sw.WriteLine("            if($trcpf[$indexJ] == true){");
                        Sw.WriteLine("                switch($tchr[$indexJ]){");
                        Sw.WriteLine("                    case \"<td>\" :");
                        Sw.WriteLine("                        if( $career == 0 ){");
                        // With trflg, the code looks for any later enabled '<td>' column. If one
                        // exists, it prints a plain cell and decrements $colnt. Otherwise this
                        // last cell spans the remaining $colnt columns and $colnt resets. For
                        // example, with coln=4 and colnt=3, one later td leaves colnt=2, and the
                        // final cell gets colspan 2.
                        if (sheet_trflg == app.UTRUE) {
                            Sw.WriteLine("                            $coloutflg = false;");
                            Sw.WriteLine("                            for($indexK = $indexJ + 1; $indexK < " + sheet_trn + "; $indexK++){");
                            Sw.WriteLine("                                if( ($trcpf[$indexK] == true) and ($tchr[$indexK] == \"<td>\") ){");
                            Sw.WriteLine("                                    echo $trdata[$indexJ][$indexI][0] . $trdata[$indexJ][$indexI][1] . $trdata[$indexJ][$indexI][2] . '</td><td>';");
                            Sw.WriteLine("                                    $coloutflg = true;");
                            Sw.WriteLine("                                    $colnt--;");
                            Sw.WriteLine("                                    break;");
                            Sw.WriteLine("                                }");
                            Sw.WriteLine("                            }");
                            Sw.WriteLine("                            if( $coloutflg == false ){");
                            Sw.WriteLine("                                echo $trdata[$indexJ][$indexI][0] . $trdata[$indexJ][$indexI][1] . $trdata[$indexJ][$indexI][2] . '</td><td colspan=\"' . $colnt . '\">';");
                            Sw.WriteLine("                                $colnt = $coln;");
                            Sw.WriteLine("                            }");
                        } else {
                            // Without trflg, a '<td>' column always closes its cell and opens a
                            // plain one.
                            Sw.WriteLine("                            echo $trdata[$indexJ][$indexI][0] . $trdata[$indexJ][$indexI][1] . $trdata[$indexJ][$indexI][2] . '</td><td>';");
                        }
                        Sw.WriteLine("");
                        Sw.WriteLine("                        } else {");
                        // Carriers other than 0 get no table markup. Each value is followed by
                        // <br>.
                        Sw.WriteLine("                            echo $trdata[$indexJ][$indexI][0] . $trdata[$indexJ][$indexI][1] . $trdata[$indexJ][$indexI][2] . '<br>';");
                        Sw.WriteLine("                        }");
                        Sw.WriteLine("                        break;");
                        Sw.WriteLine("                    case \"<tr>\" :");
                        // The '<tr>' handling is emitted only with trflg. Without it, the case
                        // only breaks, so a '<tr>' column prints nothing.
                        if (sheet_trflg == app.UTRUE) {
                        Sw.WriteLine("                        if( $career == 0 ){");
                        Sw.WriteLine("                            $coloutflg = false;");
                        Sw.WriteLine("                            $aftcolflg = false;");
                        // Looks at the later columns. The next enabled '<td>' gives a new row with
                        // a plain cell and one fewer remaining. The next enabled '<tr>' gives a
                        // new row whose cell spans $colnt. $aftcolflg records that later columns
                        // existed but none matched.
                        Sw.WriteLine("                            for($indexK = $indexJ + 1; $indexK < " + sheet_trn + "; $indexK++){");
                        Sw.WriteLine("                                if( ($trcpf[$indexK] == true) and ($tchr[$indexK] == \"<td>\") ){");
                        Sw.WriteLine("                                    echo $trdata[$indexJ][$indexI][0] . $trdata[$indexJ][$indexI][1] . $trdata[$indexJ][$indexI][2] . '</td></tr><tr><td>';");
                        Sw.WriteLine("                                    $coloutflg = true;");
                        Sw.WriteLine("                                    $colnt--;");
                        Sw.WriteLine("                                    break;");
                        Sw.WriteLine("                                }");
                        Sw.WriteLine("                                if( ($trcpf[$indexK] == true) and ($tchr[$indexK] == \"<tr>\") ){");
                        Sw.WriteLine("                                    echo $trdata[$indexJ][$indexI][0] . $trdata[$indexJ][$indexI][1] . $trdata[$indexJ][$indexI][2] . '</td></tr><tr><td colspan=\"' . $colnt . '\">';");
                        Sw.WriteLine("                                   $coloutflg = true;");
                        Sw.WriteLine("                                    $colnt = $coln;");
                        Sw.WriteLine("                                    break;");
                        Sw.WriteLine("                                }");
                        Sw.WriteLine("                                $aftcolflg = true;");
                        Sw.WriteLine("                            }");
                        Sw.WriteLine("                            if( ($coloutflg == false) and ($aftcolflg == true) ){");
                        Sw.WriteLine("                                echo $trdata[$indexJ][$indexI][0] . $trdata[$indexJ][$indexI][1] . $trdata[$indexJ][$indexI][2] . '</td></tr><tr><td colspan=\"' . $colnt . '\">';");
                        Sw.WriteLine("                                $colnt = $coln;");
                        Sw.WriteLine("                            }");
                        // When this is the last column, with nothing after it, the value is
                        // printed bare, and the row-closing echo after the loop ends the cell.
                        Sw.WriteLine("                            if( ($coloutflg == false) and ($aftcolflg == false) ){");
                        Sw.WriteLine("                                echo $trdata[$indexJ][$indexI][0] . $trdata[$indexJ][$indexI][1] . $trdata[$indexJ][$indexI][2];");
                        Sw.WriteLine("                                $colnt = $coln;");
                        Sw.WriteLine("                            }");
                        Sw.WriteLine("                        } else {");
                        Sw.WriteLine("                            echo $trdata[$indexJ][$indexI][0] . $trdata[$indexJ][$indexI][1] . $trdata[$indexJ][$indexI][2] . '<br>';");
                        Sw.WriteLine("                        }");
                        }
                        Sw.WriteLine("                        break;");
                        Sw.WriteLine("                    default :");
                        // An unrecognised marker is echoed literally after the cell value.
                        Sw.WriteLine("                        echo $trdata[$indexJ][$indexI][0] . $trdata[$indexJ][$indexI][1] . $trdata[$indexJ][$indexI][2] . $tchr[$indexJ];");
                        Sw.WriteLine("                        break;");
                        Sw.WriteLine("                }");
                        Sw.WriteLine("            }");
                        Sw.WriteLine("        }");
                        Sw.WriteLine("");
                        // Layout 't' closes only the cell, because the single row stays open until
                        // every data row is printed. Layout 'l' closes both the cell and the row.
                        Sw.WriteLine("        if( $career == 0 ){");
                        Sw.WriteLine("            if( $a == 't' ){");
                        Sw.WriteLine("                echo \"</td>\\n\";");
                        Sw.WriteLine("            } else {");
                        Sw.WriteLine("                echo \"</td></tr>\\n\";");
                        Sw.WriteLine("            }");
                        Sw.WriteLine("        }");
                        Sw.WriteLine("    }");
                        Sw.WriteLine("");
                        // Closes the single row that layout 't' opened on its first cell.
                        Sw.WriteLine("    if( $a == 't' ){");
                        Sw.WriteLine("        echo \"</tr>\";");
                        Sw.WriteLine("    }");
                        // With app.charge, the table is simply closed. Otherwise a footer link row
                        // closes it for carrier 0, and other carriers get a plain link.
                        if (app.charge) {
                            Sw.WriteLine("    if( $career == 0 ){");
                            Sw.WriteLine("        echo \"</table>\\n\";");
                            Sw.WriteLine("    }");
                        } else {
                            Sw.WriteLine("    if( $career == 0 ){");
                            Sw.WriteLine("        echo \"<tr><td colspan=5><font color='#FF0000' ><a href='http://www.tool-maker.example/Excel_to_HTML/'>[" + app_name + " " + app_version + "]</a></font></td></tr></table>\\n\";");
                            Sw.WriteLine("    } else {");
                            Sw.WriteLine("        echo \"<br><font color='#FF0000' ><a href='http://www.tool-maker.example/Excel_to_HTML/'>[" + app_name + " " + app_version + "]</a></font>\\n\";");
                            Sw.WriteLine("    }");
                            // Without app.charge, when more than five rows are shown in layout
                            // 'l', a second link is added, plus a banner for carrier 0 or another
                            // short link for other carriers.
                            Sw.WriteLine("    if(( $tn > 5 ) and ( $a == 'l' )){");
                            Sw.WriteLine("        echo \"<font color='#FF0000' ><a href='http://www.tool-maker.example/Excel_to_HTML/'>[ホームページ作成支援]Excel編集した表をPC/携帯で表示設定してウェブにアップするソフト by ｢" + app_name + " " + app_version + "｣</a></font><br>\\n\";");
                            Sw.WriteLine("        if( $career == 0 ){");
                            Sw.WriteLine("            echo \"<IFRAME frameBorder='0' allowTransparency='true' height='120' width='120' marginHeight='0' scrolling='no' src='http://ad.jp.ap.valuecommerce.com/servlet/htmlbanner?sid=YOUR_SID&pid=YOUR_PID' MarginWidth='0'><script Language='javascript' Src='http://ad.jp.ap.valuecommerce.com/servlet/jsbanner?sid=YOUR_SID&pid=YOUR_PID'></script><noscript><a Href='http://ck.jp.ap.valuecommerce.com/servlet/referral?sid=YOUR_SID&pid=YOUR_PID' target='_blank' ><img Src='http://ad.jp.ap.valuecommerce.com/servlet/gifbanner?sid=YOUR_SID&pid=YOUR_PID' height='120' width='120' Border='0'></a></noscript></IFRAME>\\n\";");
                            Sw.WriteLine("        } else {");
                            Sw.WriteLine("            echo \"<br><font color='#FF0000' ><a href='http://www.tool-maker.example/Excel_to_HTML/'>[" + app_name + " " + app_version + "]</a></font>\\n\";");
                            Sw.WriteLine("        }");
                            Sw.WriteLine("    }");
                        }
                        Sw.WriteLine("}");
                    }
                    // The PHP functions are defined after their top-level calls. PHP allows this
                    // for functions declared unconditionally in the file.
                    Sw.WriteLine("?>");
                }
                // Reached only when no exception was thrown, so output_files lists only completed
                // files.
                output_files = output_files + sheet_file_name + ".php" + "\n";
            }
            catch (Exception excep) {
                // The message box shows only the exception type, and po goes on with the next
                // block.
                MessageBox.Show(excep.GetType().FullName);
            }
        }

        /// <summary>
        /// Writes opath + index_file_name and replaces any existing file. The generated page
        /// resolves a sheet page (dbp) or a category (c) into a title, prints breadcrumb, category
        /// and page links, and includes the chosen sheet page with the carrier and the forwarded
        /// query parameters.
        /// </summary>
        private void index_file_out(string s) {

            StreamWriter Sw = null;
            
            //outputﾌｧｲﾙ生成
            try {

                using (Sw = new StreamWriter(opath + index_file_name, false, Encoding.Default)) {
                    // The generated file starts with the short "<?" open tag, so the server's PHP
                    // setup must accept short tags.
                    Sw.WriteLine("<?");
                    Sw.WriteLine("    $dbp = $_GET['dbp'];");
                    Sw.WriteLine("    if( $dbp == null){ $dbp = ''; $dbpflg = false; } else { $dbpflg = true; }");
                    Sw.WriteLine("");
                    Sw.WriteLine("    $t   = $_GET['t'];");
                    // $tempdata collects the forwarded parameters, each URL-encoded and prefixed
                    // with '&', because page_o appends it after "?career=".
                    Sw.WriteLine("    if( $t != null ){ $tempdata = '&t=' . urlencode($t) ; }");
                    Sw.WriteLine("    $tn  = $_GET['tn'];");
                    Sw.WriteLine("    if( $tn != null ){ $tempdata = $tempdata . '&tn=' . urlencode($tn) ; }");
                    if (app.charge) {
                        Sw.WriteLine("    $sp  = $_GET['sp'];");
                        Sw.WriteLine("    if( $sp != null ){ $tempdata = $tempdata . '&sp=' . urlencode($sp) ; }");
                    }
                    Sw.WriteLine("    $w   = $_GET['w'];");
                    Sw.WriteLine("    if( $w != null ){ $tempdata = $tempdata . '&w=' . urlencode($w) ; }");
                    Sw.WriteLine("    $a   = $_GET['a'];");
                    Sw.WriteLine("    if( $a != null ){ $tempdata = $tempdata . '&a=' . urlencode($a) ; }");
                    Sw.WriteLine("    $c   = $_GET['c'];");
                    Sw.WriteLine("    if( $c == null ){ $c = ''; }");
                    Sw.WriteLine("");
                    // The section text already ends in "\n". The fallback is written without one,
                    // so the next generated statement follows it on the same line, which is still
                    // valid PHP.
                    Sw.Write(index_file_sdata);
                    if (index_file_cdata == "") {
                        Sw.Write("    $clnk[0] = 999;");
                    }
                    else {
                        Sw.Write(index_file_cdata);
                    }
                    

                    // A dbp value is matched against $sheet to take its title. When nothing
                    // matches, $titleflg is false and the page stops after the TOP link. When a
                    // match is found, $indexI keeps the matched position, which the later kaisou_o
                    // and page_o calls use.
                    Sw.WriteLine("    if( $dbpflg ){");
                    Sw.WriteLine("        $title = '指定したページはありません。';");
                    Sw.WriteLine("        $titleflg = false;");
                    Sw.WriteLine("        for( $indexI = 0; $indexI < $sindex; $indexI++ ){");
                    Sw.WriteLine("            if( $sheet[$indexI] == $dbp ){");
                    Sw.WriteLine("                $title = $stitle[$indexI];");
                    Sw.WriteLine("                $titleflg = true;");
                    Sw.WriteLine("                break;");
                    Sw.WriteLine("            }");
                    Sw.WriteLine("        }");
                    Sw.WriteLine("    } else {");
                    Sw.WriteLine("        $titleflg = true;");
                    Sw.WriteLine("    }");
                    Sw.WriteLine("    if( $dbpflg == false ){");
                    Sw.WriteLine("        $title = '指定したカテゴリはありません。';");
                    Sw.WriteLine("        $titleflg = false;");
                    // Without dbp, the loop searches categories 0 through $cindex inclusive for
                    // $cuni equal to $c. The title is the category name, replaced by the title of
                    // the first sheet in that category if one exists.
                    Sw.WriteLine("        for( $indexJ = 0; $indexJ <= $cindex; $indexJ++ ){");
                    Sw.WriteLine("            if( $cuni[$indexJ] == $c ){");
                    Sw.WriteLine("                $title = $cate[$indexJ];");
                    Sw.WriteLine("                $titleflg = true;");
                    Sw.WriteLine("                for( $tindex = 0 ; $tindex < $sindex; $tindex++ ){");
                    Sw.WriteLine("                    if( $scat[$tindex] == $cuni[$indexJ] ){ $title = $stitle[$tindex]; break; }");
                    Sw.WriteLine("                }");
                    Sw.WriteLine("                break;");
                    Sw.WriteLine("            }");
                    Sw.WriteLine("        }");
                    Sw.WriteLine("    }");
                    Sw.WriteLine("");
                    Sw.WriteLine("    if( $title == '' ){");
                    Sw.WriteLine("        $title = 'TOP PAGE';");
                    Sw.WriteLine("    }");
                    // The title is echoed without escaping. It always comes from the generated
                    // data arrays or a fixed text, never from the query string.
                    Sw.WriteLine("    echo '<h1>' . $title . '</h1>' . \"\\n\";");
                    Sw.WriteLine("    echo \"<br><a href='" + association_file_url + "'>TOP</a>\";");
                    // A top-level return ends this script, so an unknown page or category shows
                    // only the title and the TOP link.
                    Sw.WriteLine("    if( $titleflg == false ){");
                    Sw.WriteLine("        return;");
                    Sw.WriteLine("    }");
                    Sw.WriteLine("");
                    // Same carrier detection as the sheet pages. The "career" parameter can still
                    // override it.
                    Sw.WriteLine("    $ua = explode('/', getenv('HTTP_USER_AGENT'));");
                    Sw.WriteLine("    if($ua[0] == 'Mozilla'){");
                    Sw.WriteLine("        $career = 0;");
                    Sw.WriteLine("    } else {");
                    Sw.WriteLine("        if(ereg('DoCoMo', $_SERVER['HTTP_USER_AGENT'])){ $career = 1; } //i-mode");
                    Sw.WriteLine("        else if(ereg('UP.Browser', $_SERVER['HTTP_USER_AGENT'])){ $career = 2; } //ezWeb");
                    Sw.WriteLine("        else if(ereg('J-PHONE|Vodafone|SoftBank', $_SERVER['HTTP_USER_AGENT'])){ $career = 3; } //Yahoo!");
                    Sw.WriteLine("        else { $career = 0; }");
                    Sw.WriteLine("    }");
                    Sw.WriteLine("    $tcareer     = $_GET['career'];");
                    Sw.WriteLine("    if( $tcareer != null){ $career = $tcareer; }");
                    Sw.WriteLine("");
                    // There are three routes. A page shows its category path, subcategories and
                    // sibling pages. A category shows the same for itself. Otherwise the root
                    // categories are listed along with the pages whose category is ''.
                    Sw.WriteLine("    if( $dbpflg ){");
                    Sw.WriteLine("        kaisou_o($scat[$indexI],$cate,$cuni,$clnk,$cindex);");
                    Sw.WriteLine("        echo '<br>';");
                    Sw.WriteLine("        kategory_o($scat[$indexI],$cate,$cuni,$clnk,$cindex);");
                    Sw.WriteLine("        page_o($dbp,$scat[$indexI],$scat,$career,$tempdata,$sindex,$sheet,$stitle);");
                    Sw.WriteLine("    } else if( $c != null ){");
                    Sw.WriteLine("        kaisou_o($cuni[$indexJ],$cate,$cuni,$clnk,$cindex);");
                    Sw.WriteLine("        echo '<br>';");
                    Sw.WriteLine("        kategory_o($cuni[$indexJ],$cate,$cuni,$clnk,$cindex);");
                    Sw.WriteLine("        page_o('',$cuni[$indexJ],$scat,$career,$tempdata,$sindex,$sheet,$stitle);");
                    Sw.WriteLine("    } else {");
                    Sw.WriteLine("        echo '<br>';");
                    Sw.WriteLine("        kategory_o('',$cate,$cuni,$clnk,$cindex);");
                    Sw.WriteLine("        page_o('','',$scat,$career,$tempdata,$sindex,$sheet,$stitle);");
                    Sw.WriteLine("    }");
                    Sw.WriteLine("    echo \"<br>\\n\";");
                    Sw.WriteLine("");
                    // Generated breadcrumb that recurses to the parent first, using $clnk as the
                    // parent's position in $cuni, so links print from the root down. For example,
                    // if 'b' at index 1 has clnk 0 and 'a' at index 0 has clnk 999, the output is
                    // ＞a＞b, because $cuni[999] is unset and the recursion stops there.
                    Sw.WriteLine("function kaisou_o($uni,$cate,$cuni,$clnk,$cindex){");
                    Sw.WriteLine("    if( $uni != ''){");
                    Sw.WriteLine("        for($indexI = 0; $indexI < $cindex ; $indexI++){");
                    Sw.WriteLine("            if( $uni == $cuni[$indexI]){");
                    Sw.WriteLine("                $clnks = $clnk[$indexI];");
                    Sw.WriteLine("                kaisou_o($cuni[$clnks],$cate,$cuni,$clnk,$cindex);");
                    Sw.WriteLine("                echo '＞';");
                    Sw.WriteLine("                echo \"<a href='" + association_file_url + "?c=\" . $cuni[$indexI] . \"'>\" . $cate[$indexI] . '</a>';");
                    Sw.WriteLine("            } else if( $cate[$indexI] == ''){ break; }");
                    Sw.WriteLine("        }");
                    Sw.WriteLine("    }");
                    Sw.WriteLine("}");
                    Sw.WriteLine("");
                    // Lists the children of $uni: every category J whose $clnk[J] equals $uni's
                    // position, separated by '/'. For the root, '' == null holds in PHP, so the
                    // position is $cindex, and root categories are those with $clnk equal to
                    // $cindex.
                    Sw.WriteLine("function kategory_o($uni,$cate,$cuni,$clnk,$cindex){");
                    Sw.WriteLine("    $oflg = false;");
                    Sw.WriteLine("    if( $uni == null ){ $indexI = $cindex; } else {");
                    Sw.WriteLine("        for($indexI = 0; $indexI < $cindex ; $indexI++){ if($uni == $cuni[$indexI]){ break; } }");
                    Sw.WriteLine("    }");
                    Sw.WriteLine("    for($indexJ = 0; $indexJ <= $cindex ; $indexJ++){");
                    // When a category is given, the scan stops at the first entry whose link value
                    // is 999.
                    Sw.WriteLine("        if(( $clnk[$indexJ] == 999 ) and ( $uni != '' )){");
                    Sw.WriteLine("            break;");
                    Sw.WriteLine("        }");
                    Sw.WriteLine("        if( $clnk[$indexJ] == $indexI ){");
                    Sw.WriteLine("            echo \"<a href='" + association_file_url + "?c=\" . $cuni[$indexJ] . \"'>\" . $cate[$indexJ] . '</a>';");
                    Sw.WriteLine("            echo '/';");
                    Sw.WriteLine("            $oflg = true;");
                    Sw.WriteLine("        }");
                    Sw.WriteLine("    }");
                    Sw.WriteLine("    if( $oflg ){ echo '<br>'; }");
                    Sw.WriteLine("}");
                    Sw.WriteLine("");
                    // Links every sheet whose $scat equals $uni and remembers the first match in
                    // $fidx, which starts at 999. It then includes the requested dbp page, or the
                    // first listed page when dbp is empty, and includes nothing when the category
                    // has no pages.
                    Sw.WriteLine("function page_o($dbp,$uni,$scat,$career,$tempdata,$sindex,$sheet,$stitle){");
                    Sw.WriteLine("    $fidx = 999;");
                    Sw.WriteLine("    for( $indexI = 0 ; $indexI < $sindex ; $indexI++){");
                    Sw.WriteLine("        if( $uni == $scat[$indexI]){");
                    Sw.WriteLine("            echo \"<a href='" + association_file_url + "?dbp=\" . $sheet[$indexI] . \"'>\" . $stitle[$indexI] . '</a>';");
                    Sw.WriteLine("            echo '/';");
                    Sw.WriteLine("            if( $fidx == 999 ){ $fidx = $indexI; }");
                    Sw.WriteLine("        }");
                    Sw.WriteLine("    }");
                    Sw.WriteLine("    if(( $dbp == '' ) and ( $fidx != 999 )){");
                    // The sheet name is encoded with rawurlencode, and the carrier plus $tempdata
                    // are appended so that the sheet page sees the same query options.
                    Sw.WriteLine("        include_once('" + php_url + "' . rawurlencode($sheet[$fidx]) . \".php?career=\" . urlencode($career) . $tempdata );");
                    Sw.WriteLine("    } else if( $dbp != '' ){");
                    Sw.WriteLine("        include_once('" + php_url + "' . rawurlencode($dbp) . \".php?career=\" . urlencode($career) . $tempdata );");
                    Sw.WriteLine("    }");
                    Sw.WriteLine("}");

                    Sw.WriteLine("");
                    Sw.WriteLine("?>");
                }
                // Added only after the whole index page has been written without an exception.
                output_files = output_files + index_file_name + "\n";
            }
            catch (Exception excep) {
                MessageBox.Show(excep.GetType().FullName);
            }
        }
        /// <summary>
        /// Writes opath + association_file_name. The generated page detects the carrier, builds a
        /// query string from it and from each non-empty parameter, and includes index_file_url with
        /// that string, so the index page receives the detected carrier through its "career"
        /// parameter.
        /// </summary>
        private void association_file_out(string s) {

            StreamWriter Sw = null;

            //outputﾌｧｲﾙ生成
            try {

                using (Sw = new StreamWriter(opath + association_file_name, false, Encoding.Default)) {
                    Sw.WriteLine("<?");
                    Sw.WriteLine("    $ua = explode('/', getenv('HTTP_USER_AGENT'));");
                    Sw.WriteLine("    if($ua[0] == 'Mozilla'){ $career = 0; } else {");
                    Sw.WriteLine("        if(ereg('DoCoMo', $_SERVER['HTTP_USER_AGENT'])){ $career = 1; }");
                    Sw.WriteLine("        else if(ereg('UP.Browser', $_SERVER['HTTP_USER_AGENT'])){ $career = 2; }");
                    Sw.WriteLine("        else if(ereg('J-PHONE|Vodafone|SoftBank', $_SERVER['HTTP_USER_AGENT'])){ $career = 3; }");
                    // $tempdata starts with "?career=N", so every forwarded parameter that follows
                    // is joined with '&' and URL-encoded.
                    Sw.WriteLine("        else { $career = 0; } } $tempdata = \"?career=\" . $career;");

                    Sw.WriteLine("    $dbp = $_GET['dbp']; if( $dbp != null){ $tempdata = $tempdata . \"&dbp=\" . urlencode($dbp); }");
                    Sw.WriteLine("    $t   = $_GET['t'];  if( $t != null ){ $tempdata = $tempdata . \"&t=\" . urlencode($t); }");
                    Sw.WriteLine("    $tn  = $_GET['tn']; if( $tn != null){ $tempdata = $tempdata . \"&tn=\" . urlencode($tn); }");
                    // The sp parameter is forwarded only when app.charge is set, matching the
                    // sheet pages, which read sp only in that case.
                    if (app.charge) {
                        Sw.WriteLine("    $sp  = $_GET['sp']; if( $sp != null){ $tempdata = $tempdata . \"&sp=\" . urlencode($sp); }");
                    }
                    Sw.WriteLine("    $w   = $_GET['w'];  if( $w != null ){ $tempdata = $tempdata . \"&w=\" . urlencode($w); }");
                    Sw.WriteLine("    $a   = $_GET['a'];  if( $a != null ){ $tempdata = $tempdata . \"&a=\" . urlencode($a); }");
                    Sw.WriteLine("    $c   = $_GET['c'];  if( $c != null ){ $tempdata = $tempdata . \"&c=\" . urlencode($c); }");
                    Sw.WriteLine("    include('" + index_file_url + "' . $tempdata);");
                    Sw.WriteLine("?>");
                }
                // Records the association file for the completion message.
                output_files = output_files + association_file_name + "\n";
            }
            catch (Exception excep) {
                MessageBox.Show(excep.GetType().FullName);
            }
        }

        /// <summary>
        /// Deletes the settings file that po read, using the same entry-assembly-relative path. Any
        /// exception is swallowed, so a file that cannot be deleted leaves no message.
        /// </summary>
        public void del_etc_data() {
            Assembly assm = Assembly.GetEntryAssembly();
            FileInfo fi = new FileInfo(System.IO.Path.GetDirectoryName(assm.Location) + "\\" + ipath);
            try{
                fi.Delete();
            }
            catch ( Exception ) {
            }
        }
    }
}
