/*
 * Turns a CSV TextAsset into a two-dimensional string grid, one row per line and one column per
 * cell. Each line is split by a regular expression that handles quoted cells, and doubled quotes
 * inside a cell are turned back into single ones. A helper also swaps a marker character for
 * newlines.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Linq;


namespace MyLibrary_CSVLoad{
	public class MyCSVLoad : MonoBehaviour {
		
		public static string[,] CSVLoad (TextAsset CsvText , bool DebugFlg=false){
			
			// csvファイルの内容を分割する
			return SplitCsvGrid(CsvText.text);

		}
		
		private static string[,] SplitCsvGrid (string csvText)
		{
			string[] lines = csvText.Split("\n"[0]);    // 改行文字で区切る

			// 列数を求める（全行から）
			int cols = 0;
			// The column count is the most cells on any line; each line is split once, here.
			string[][] lineValues = new string[lines.Length][];
			for (int j = 0; j < lines.Length; j++)
			{
				lineValues[j] = SplitCsvLine(lines[j]);
				cols = Mathf.Max(cols, lineValues[j].Length);
			}
			
			// 全桁文字列配列宣言
			string[,] grid = new string[lines.Length + 1, cols];

			for (int j = 0; j < lines.Length; j++)
			{
				// セルで区切る
				string[] values = lineValues[j];

				for (int i = 0; i < values.Length; i++)
				{
					// 配列にセルの値を格納
					grid[j, i] = values[i];
					grid[j, i] = grid[j, i].Replace("\"\"", "\"");
				}
			}

			// 値を格納した配列を返す。
			return grid;
		}
		
		// "@"を改行コードへ変更する関数
		public static string _TextReplacement(string stText,char TargetText = '@'){
			
			string stSplitText = "";
			if(!string.IsNullOrEmpty(stText)){
				stSplitText= stText.Replace(TargetText,'\n');
			}else{
				stSplitText = "";
			}
			
			return stSplitText;
		}

		static string[] SplitCsvLine (string line)
		{
			// A cell between two commas matches the lookahead branch and becomes a zero-length
			// value. A quoted cell such as "x,y" keeps its comma as one value.
			return (from Match m in Regex.Matches(line,@"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",RegexOptions.ExplicitCapture) select m.Groups[1].Value).ToArray();
		}
	}
	
}
