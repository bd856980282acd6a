using System;
using System.Collections.Generic;
using GemBox.Spreadsheet;
using Galmevo.SPReporting.Classes;

namespace Galmevo.SPCommon.Classes
{
    /// <summary>
    /// DragonDet class mainly used to export excel file for detonator delay information on the current blast
    /// </summary>
    public class DragonDet
    {
        /// <summary>
        /// Write the data from <see cref="RPTEBSLogger"/> to excel file on the given blaster project file directory
        /// </summary>
        /// <param name="directory">Exported excel blaster file directory</param>
        /// <param name="blasterId">Blaster used to track the delay information using EBS</param>
        /// <param name="data">All the necessary information that going to be printed</param>
        public static void CreateExportFile(string directory, int blasterId , List<RPTEBSLogger> data)
        {
            //Writing excel file on a given directory.
            var EBSfilename = directory + "\\" + string.Format(FileNameTemplate, blasterId);
            // The ".xlsx" extension in the file name makes GemBox save in the Open XML workbook
            // format. Example: blasterId 7 gives "Detonator_Data_B07.xlsx".
            CreateExcelFile(blasterId, data).Save(EBSfilename);
        }

        /// <summary>
        /// Create spreadsheet data and write the information in correct format obtained from EBS
        /// </summary>
        /// <param name="blaster">Selected blaster</param>
        /// <param name="data">Given data with row of date of information</param>
        /// <returns>Spreadsheet of excel data</returns>
        private static ExcelFile CreateExcelFile(int blaster, List<RPTEBSLogger> data)
        {
            // GemBox requires SetLicense before any ExcelFile is created, so this call must stay
            // first.
            GemBox.Spreadsheet.SpreadsheetInfo.SetLicense("YOUR-GEMBOX-LICENSE-KEY");
            ExcelFile excelFile = new ExcelFile();

            ExcelWorksheet sheet = excelFile.Worksheets.Add("Sheet1");


            // Row 0 holds the fixed column headers. Data rows start at row 1, so data[i - 1] is
            // written to row i. An empty list yields a sheet with only the header row.
            sheet.Cells[0, 0].Value = "detonator";
            sheet.Cells[0, 1].Value = "uid";
            sheet.Cells[0, 2].Value = "area";
            sheet.Cells[0, 3].Value = "group";
            sheet.Cells[0, 4].Value = "line";
            sheet.Cells[0, 5].Value = "hole";
            sheet.Cells[0, 6].Value = "position";
            sheet.Cells[0, 7].Value = "delay";
            sheet.Cells[0, 8].Value = "reserved1";
            sheet.Cells[0, 9].Value = "reserved2";
            sheet.Cells[0, 10].Value = "reserved2";
            sheet.Cells[0, 11].Value = "reserved3";
            sheet.Cells[0, 12].Value = "reserved4";
            sheet.Cells[0, 13].Value = "reserved5";
            sheet.Cells[0, 14].Value = "reserved6";
            sheet.Cells[0, 15].Value = "reserved7";
            sheet.Cells[0, 16].Value = "reserved8";
            sheet.Cells[0, 17].Value = "reserved9";
            sheet.Cells[0, 18].Value = "reserved10";

            for (var i = 1; i <= data.Count; i++)
            {

                sheet.Cells[i, 0].Value = "";
                sheet.Cells[i, 1].Value = "";
                // The area is the blaster id padded to two digits: 7 becomes "B07", while 123
                // stays "B123". It must match the number in the file name.
                sheet.Cells[i, 2].Value = string.Format("B{0:00}", blaster); ;
                sheet.Cells[i, 3].Value = 1;
                sheet.Cells[i, 4].Value = data[i-1].LineId;
                sheet.Cells[i, 5].Value = data[i - 1].HoleNum;
                // Detpos must hold a plain integer string. Anything else throws a FormatException,
                // and the export is abandoned before Save.
                sheet.Cells[i, 6].Value = int.Parse(data[i - 1].Detpos);
                // The delay is parsed in the current culture, then rounded to an int.
                // Convert.ToInt32 rounds halves to even, so "24.5" becomes 24 and "25.5" becomes
                // 26.
                sheet.Cells[i, 7].Value = Convert.ToInt32(float.Parse(data[i - 1].Delay));
                // The reserved columns are always written as 0, so every data row fills all 19
                // header columns.
                sheet.Cells[i, 8].Value = 0;
                sheet.Cells[i, 9].Value = 0;
                sheet.Cells[i, 10].Value = 0;
                sheet.Cells[i, 11].Value = 0;
                sheet.Cells[i, 12].Value = 0;
                sheet.Cells[i, 13].Value = 0;
                sheet.Cells[i, 14].Value = 0;
                sheet.Cells[i, 15].Value = 0;
                sheet.Cells[i, 16].Value = 0;
                sheet.Cells[i, 17].Value = 0;
                sheet.Cells[i, 18].Value = 0;
            }

            return excelFile;
        }
    
        /// <summary>
        /// Standard DragonDet file name template
        /// </summary>
        public static string FileNameTemplate = "\\Detonator_Data_B{0:00}.xlsx";
    }
}
