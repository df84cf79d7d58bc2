/*
 * Writes calibration results from a DataGridView to a report file in a Reports folder under the
 * current directory, either as an Excel workbook through COM interop or as plain text. For Excel,
 * PublishExcelDocument first calls CreateDoc, which starts Excel and fills the app, workbook and
 * worksheet fields. CellSizingSetup then formats that sheet, the method writes headers,
 * calibration text and grid rows, and SaveDoc saves it, so CreateDoc must run before the others.
 * For text, PublishTextDocument joins the given calibration text with the rows from
 * GetTextPublishData, writes the file and opens it. Both paths name their files through
 * FilenameBuilder, while FormatCalData builds a calibration text block on its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PCAT.UI;
using SDI = System.Diagnostics;

namespace PCAT
{
    public class ExcelHelper
    {

        /// <summary>
        /// Shared Excel session state, set by CreateDoc and read by CellSizingSetup, SaveDoc and
        /// PublishExcelDocument; each CreateDoc call replaces the earlier references.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Worksheet worksheet;
        private Microsoft.Office.Interop.Excel.Application app;
        private Microsoft.Office.Interop.Excel.Workbook workbook;

        /// <summary>
        /// Starts a new Excel instance with one workbook, keeps its first sheet in worksheet, and
        /// returns the .xlsx path from FilenameBuilder. Any exception, including one raised by
        /// FilenameBuilder after Excel has started, is written to the console and null is returned.
        /// </summary>
        private string CreateDoc(string[] calInfoItems, bool showDoc)
        {
            //opens excel and creates a blank sheet

            try
            {
                app = new Microsoft.Office.Interop.Excel.Application();
                // showDoc decides whether the user sees Excel while the sheet is being filled;
                // PublishExcelDocument passes true.
                app.Visible = showDoc;
                workbook = app.Workbooks.Add(1);
                // Excel collections are 1-based, so index 1 is the first sheet.
                worksheet = workbook.Sheets[1];

                return FilenameBuilder(calInfoItems, "xlsx");

            }
            catch (Exception e)
            {
                Console.Write("Creation Error: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// calInfoItems must hold at least five entries because calInfoItems[2] and calInfoItems[4]
        /// are used. Ticks make each name distinct, e.g. calInfoItems[2] " A1 " and calInfoItems[4]
        /// "=B" give Osprey_A1_B_&lt;ticks&gt;.xlsx.
        /// </summary>
        private string FilenameBuilder(string[] calInfoItems, string postfix)
        {
            //setup filename from pressure modual for publishing
            string fileName = "Osprey_" + calInfoItems[2].Trim() + "_" + calInfoItems[4].Replace("=", string.Empty).Trim() + "_" + DateTime.Now.Ticks.ToString() + "." + postfix;
            //setup filepath and directory creation
            string path = Directory.GetCurrentDirectory() + "\\" + "Reports";
            // CreateDirectory does nothing when Reports already exists, so repeated publishes
            // reuse the folder; the folder sits under the current working directory, wherever that
            // is at call time.
            Directory.CreateDirectory(path);

            return path + "\\" + fileName;
        }

        /// <summary>
        /// Saves the filled sheet to fileName in Open XML (.xlsx) format, with DisplayAlerts turned
        /// off first so that Excel does not stop on a prompt; Excel stays running with the workbook
        /// open afterwards.
        /// </summary>
        private void SaveDoc(string fileName)
        {
            //save document
            app.DisplayAlerts = false;
            worksheet.SaveAs(fileName, Microsoft.Office.Interop.Excel.XlFileFormat.xlOpenXMLWorkbook, Type.Missing,
                Type.Missing, true, false, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange,
                Microsoft.Office.Interop.Excel.XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing);
        }

        private void CellSizingSetup(int listSize, int calSize)
        {
            //formating of document

            dynamic SheetRange = workbook.Worksheets[1].Cells;
            // Number format "@" stores values as text, so readings such as "0.50" are kept as
            // written instead of being turned into numbers.
            SheetRange.NumberFormat = "@";

            SheetRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;

            //col_Step
            Microsoft.Office.Interop.Excel.Range col_A = worksheet.Range["A1:A1"];
            // Only row 1 is colored, but the width applies to the whole column.
            col_A.EntireColumn.ColumnWidth = 7;
            col_A.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbBlack;
            col_A.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbWhite;

            //col_Target
            Microsoft.Office.Interop.Excel.Range col_B = worksheet.Range["B1:B1"];
            col_B.EntireColumn.ColumnWidth = 15;
            col_B.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbBlack;
            col_B.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbWhite;

            //col_OspReading
            Microsoft.Office.Interop.Excel.Range col_C = worksheet.Range["C1:C1"];
            col_C.EntireColumn.ColumnWidth = 15;
            col_C.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbBlack;
            col_C.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbWhite;

            //col_PaceReading
            Microsoft.Office.Interop.Excel.Range col_D = worksheet.Range["D1:D1"];
            col_D.EntireColumn.ColumnWidth = 15;
            col_D.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbBlack;
            col_D.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbWhite;

            //col_StepDiff
            Microsoft.Office.Interop.Excel.Range col_E = worksheet.Range["E1:E1"];
            col_E.EntireColumn.ColumnWidth = 15;
            col_E.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbBlack;
            col_E.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbWhite;

            //col_PaceDiff
            Microsoft.Office.Interop.Excel.Range col_F = worksheet.Range["F1:F1"];
            col_F.EntireColumn.ColumnWidth = 15;
            col_F.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbBlack;
            col_F.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbWhite;

            //col_Threshold
            Microsoft.Office.Interop.Excel.Range col_G = worksheet.Range["G1:G1"];
            col_G.EntireColumn.ColumnWidth = 10;
            col_G.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbBlack;
            col_G.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbWhite;

            //col_Result
            Microsoft.Office.Interop.Excel.Range col_H = worksheet.Range["H1:H1"];
            col_H.EntireColumn.ColumnWidth = 7;
            col_H.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbBlack;
            col_H.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbWhite;

            //col_Empty Space Between Cal Data && Data Grid
            Microsoft.Office.Interop.Excel.Range col_I = worksheet.Range["I1:I" + calSize.ToString()];
            // The spacer's height comes from calSize, the same as column J below, so it runs
            // beside the calibration text.
            col_I.EntireColumn.ColumnWidth = 2;
            col_I.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbLightGray;
            col_I.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbWhite;

            //col_Cal Data
            Microsoft.Office.Interop.Excel.Range col_J_Hdr = worksheet.Range["J1:J1"];
            col_J_Hdr.EntireColumn.ColumnWidth = 50;
            col_J_Hdr.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbBlack;
            col_J_Hdr.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbWhite;

            Microsoft.Office.Interop.Excel.Range col_J = worksheet.Range["J2:J" + calSize.ToString()];
            col_J.Interior.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbGhostWhite;
            col_J.Font.Color = Microsoft.Office.Interop.Excel.XlRgbColor.rgbBlue;

        }

        //<summary>
        // publish calibration data into .xlsx format
        //</summary>
        internal void PublishExcelDocument(DataGridView dataGridView1, string[] calInfoItems, string calInfo)
        {
            // Row 1 is the header row; Excel rows and columns start at 1.
            int iteratorOffset = 1;
            // Lines are split on '\r' only; the '\n' that then starts each following line is
            // removed further down.
            string[] calLines = calInfo.Split('\r');
            
            try
            {
                string fileName = CreateDoc(calInfoItems, true);
                CellSizingSetup(dataGridView1.Rows.Count, calLines.Count() - 3);

                //setup datasheet
                worksheet.Cells[iteratorOffset, 1] = "Step";
                worksheet.Cells[iteratorOffset, 2] = "Target (mbar)";
                worksheet.Cells[iteratorOffset, 3] = "OspReading";
                worksheet.Cells[iteratorOffset, 4] = "PaceReading";
                worksheet.Cells[iteratorOffset, 5] = "StepDiff";
                worksheet.Cells[iteratorOffset, 6] = "PaceDiff";
                worksheet.Cells[iteratorOffset, 7] = "Threshold";
                worksheet.Cells[iteratorOffset, 8] = "Result";

                // Calibration text goes into column J from row 1 down, so the first kept line
                // lands in the black header cell J1.
                int i = 1;
                //output cal infor
                foreach (String line in calLines)
                {
                    string trimmedLine = line.Replace("\n", string.Empty).Trim();
                    // Lines starting with "=" are skipped and take no row, so separator lines such
                    // as the ones FormatCalData writes leave no gaps.
                    if (trimmedLine.StartsWith("="))
                    {
                        continue;
                    }
                    worksheet.Cells[i, 10] = trimmedLine;
                    i = i + 1;
                }
                // Grid data starts under the header, and i grows only for rows that are written,
                // so skipped blank rows leave no empty rows in the sheet.
                i = 2;//skip header row
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {

                    // Cells are read by column name, so the grid must have all eight named columns
                    // or the lookup throws into the catch below.
                    dynamic Col_Step = row.Cells["Step"].Value;
                    dynamic Col_Target = row.Cells["Target"].Value;
                    dynamic Col_OspReading = row.Cells["OspReading"].Value;
                    dynamic Col_PaceReading = row.Cells["PaceReading"].Value;
                    dynamic Col_StepDiff = row.Cells["StepDiff"].Value;
                    dynamic Col_PaceDiff = row.Cells["PaceDiff"].Value;
                    dynamic Col_Threshold = row.Cells["Threshold"].Value;
                    dynamic Col_Result = row.Cells["Result"].Value;

                    //check blank rows
                    if (Col_Step != null && Col_Step.ToString().Length > 0)
                    {
                        //output row data
                        worksheet.Cells[i, 1] = Col_Step.ToString();
                        // Once Step has a value, every other cell must be non-null, because
                        // ToString on a null dynamic value throws and ends the publish before
                        // saving.
                        worksheet.Cells[i, 2] = Col_Target.ToString();
                        worksheet.Cells[i, 3] = Col_OspReading.ToString();
                        worksheet.Cells[i, 4] = Col_PaceReading.ToString();
                        worksheet.Cells[i, 5] = Col_StepDiff.ToString();
                        worksheet.Cells[i, 6] = Col_PaceDiff.ToString();
                        worksheet.Cells[i, 7] = Col_Threshold.ToString();
                        worksheet.Cells[i, 8] = Col_Result.ToString();

                        i = i + 1;
                    }
                    else { continue; }
                }

                // Reached only when every row above has been written.
                SaveDoc(fileName);
            }
            catch (Exception e)
            {
                // No file is saved; the user is told why.
                MessageBoxes.ErrorBox("Publish Error: {0}", e.Message);
            }
        }

        //<summary>
        // publish calibration data into .txt format
        //</summary>
        internal void PublishTextDocument(DataGridView dataGridView1, string[] calInfoItems, string calInfo)
        {
            // Uses the same naming as the Excel report, so calInfoItems needs at least five
            // entries here as well.
            string fileName = FilenameBuilder(calInfoItems, "txt");

            // The file holds calInfo, then an empty line, then the table from GetTextPublishData;
            // nothing is caught here, so failures in writing or opening reach the caller.
            File.WriteAllText(fileName, calInfo + Environment.NewLine + Environment.NewLine + GetTextPublishData(dataGridView1));
            // Process.Start is given the file path, so the saved report is opened right after it
            // is written.
            SDI.Process.Start(fileName);
        }

        //<summary>
        // format data for txt publishing
        //</summary>
        internal string FormatCalData(Boolean? calibrated, String[] calInfoItems)
        {
            // A null state returns a short two-part message with no separators and no calInfoItems
            // lines, so calInfoItems may be null only in this case.
            if (calibrated == null)
            {
                return "Sensor Calibration Info" + Environment.NewLine + Environment.NewLine + "Sensor Status UNKNOWN";
            }

            // For true or false, e.g. true with items {"A","B"}, the result is the "="-framed
            // title, "Sensor IS Calibrated", an empty line, then A and B.
            var calData = new System.Text.StringBuilder();
            calData.Append("===================" + Environment.NewLine);
            calData.Append("Sensor Calibration Info" + Environment.NewLine);
            calData.Append("===================" + Environment.NewLine + Environment.NewLine);

            if (calibrated == true)
            {
                calData.Append("Sensor IS Calibrated" + Environment.NewLine + Environment.NewLine);
            }
            else
            {
                calData.Append("Sensor NOT Calibrated" + Environment.NewLine + Environment.NewLine);
            }
            
            // Each calInfoItems entry becomes its own line, in order.
            foreach (var item in calInfoItems)
            {
                calData.Append(item + Environment.NewLine);
            }

            return calData.ToString();
        }

        //<summary>
        // format data for txt publishing
        //</summary>
        internal string GetTextPublishData(DataGridView dataGridView1)
        {
            // Builds a header line plus one comma-and-space separated line for each grid row whose
            // Step cell is set, skipping the same blank rows the Excel export skips; the grid
            // needs the same eight named columns.
            var calData = new System.Text.StringBuilder();
            calData.AppendLine("Step, Target (mbar), OspReading, PaceReading, StepDiff, PaceDiff, Threshold, Result");

            //setup datasheet
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {

                dynamic Col_Step = row.Cells["Step"].Value;
                dynamic Col_Target = row.Cells["Target"].Value;
                dynamic Col_OspReading = row.Cells["OspReading"].Value;
                dynamic Col_PaceReading = row.Cells["PaceReading"].Value;
                dynamic Col_StepDiff = row.Cells["StepDiff"].Value;
                dynamic Col_PaceDiff = row.Cells["PaceDiff"].Value;
                dynamic Col_Threshold = row.Cells["Threshold"].Value;
                dynamic Col_Result = row.Cells["Result"].Value;

                // Values are joined by concatenation, e.g. Step 3 and Target 500 start the line
                // "3, 500, ".
                if (Col_Step != null && Col_Step.ToString().Length > 0)
                {
                    //output row data
                    calData.AppendLine(Col_Step + ", " +
                        Col_Target + ", " +
                        Col_OspReading + ", " +
                        Col_PaceReading + ", " +
                        Col_StepDiff + ", " +
                        Col_PaceDiff + ", " +
                        Col_Threshold + ", " +
                        Col_Result);
                }
            }

            return calData.ToString();
        }

    }
}
