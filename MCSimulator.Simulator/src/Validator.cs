using System;

namespace MCSimulator.Simulator
{
    /// <summary>
    /// Static validators for the replay speed and the start sequence number. The speed checks use
    /// the separator of the culture that is current when the class is first used.
    /// </summary>
    static class Validator
    {

        // 再生速度の小数点(既定値＝'.')
        static char decimalPoint = CreateDecimalPoint();

        // 再生速度の最小値
        public const float PLAY_SPEED_MIN = 0.01F;

        // 再生速度の最大値
        public const float PLAY_SPEED_MAX = 100.00F;

        // 再生速度の小数点以下の最大桁数
        public const int PLAY_SPEED_MAX_DECIMAL_PLACES = 2;

        // 再生開始SEQNoの最小値
        public const int START_SEQ_NO_MIN = 0;

        // 再生開始SEQNoの最大値
        public const int START_SEQ_NO_MAX = 500;


        //*********************************************************
        // 関　数  :  IsValidPlaySpeedFormat
        //
        // 動  作  :  再生速度書式のバリデーション
        //
        // 戻り値  :  true   書式正常
        //            false  書式不正
        //
        // 引　数  :  strText    入力テキスト
        //            fValue     変換後の数値
        //
        // 備　考  :  - 先頭の 'X' or 'x' は省略可能
        //---------------------------------------------------------
        public static bool IsValidPlaySpeedFormat(string strText, out float fValue)
        {
            string strNum;
            bool bXexist = false;


            // 先頭の 'X' or 'x' を省略
            if (strText.Length >= 1)
            {
                if ((strText[0] == 'X') || (strText[0] == 'x'))
                {
                    strNum = strText.Substring(1);
                    bXexist = true;
                }
                else
                {
                    strNum = strText;
                }
            }
            else
            {
                strNum = strText;
            }


            // 数値以外の文字を確認
            for (int i = 0; i < strNum.Length; i++)
            {
                char c = strNum[i];
                // Only digits and the culture separator pass, so a sign, spaces or the other
                // culture's separator are rejected before parsing. An empty string passes this
                // loop and is rejected by TryParse.
                if (!char.IsDigit(c) && (c != decimalPoint))
                {
                    // 数値／小数点以外は不正
                    fValue = 0F;
                    return false;
                }
            }

            // Without an X a leading separator is allowed, so ".5" parses as 0.5 while "X.5" is
            // rejected.
            if(bXexist)
            {
                if (strNum.Length >= 1)
                {
                    if (strNum[0] == decimalPoint)
                    {
                        // X.5 のように X の後に小数点で始まる値は不正
                        fValue = 0F;
                        return false;
                    }
                }
            }


            // 数値化
            if (!float.TryParse(strNum, out fValue))
            {
                fValue = 0F;
                return false;
            }

            return true;
        }


        //*********************************************************
        // 関　数  :  FormatPlaySpeed
        //
        // 動  作  :  再生速度表示値の生成
        //
        // 戻り値  :  true     書式正常
        //            false    書式不正 / 範囲外
        //
        // 引　数  :  strText      入力文字
        //            strFormatted 表示文字
        //
        // 備　考  :  - 表示は "X" + 数値 で構成し、両者の間にスペースは入れない。
        //            - 小数点以下の桁数は任意（制限なし）とする。
        //---------------------------------------------------------
        public static bool FormatPlaySpeed(string strText, out string strFormatted)
        {
            float fValue;


            // 書式正常かつ、有効な範囲（0.01 TO 100.00）の場合、表示文字を生成
            if (IsValidPlaySpeedFormat(strText, out fValue) && IsValidPlaySpeedValue(fValue))
            {
                // "R" round-trip formatting prints as many decimals as the float needs, so no
                // fixed width is applied here. Example: "x2.5" becomes "X2.5".
                strFormatted = "X" + fValue.ToString("R");
                return (true);
            }


            strFormatted = "";
            return (false);
        }



        //*********************************************************
        // 関　数  :  IsValidPlaySpeedValue
        //
        // 動  作  :  再生速度値の範囲判定
        //
        // 戻り値  :  true   OK
        //            false  NG
        //
        // 引　数  :  fValue     数値
        //            
        // 備　考  :  制約条件
        //             最小値 0.01 <= 最大値 100.00
        //---------------------------------------------------------
        public static bool IsValidPlaySpeedValue(float fValue)
        {
            // Both bounds are inclusive: 0.01 and 100.00 are valid. The comparisons are on float
            // values, so a value like 0.01 typed by the user is compared after float parsing.
            if (fValue < PLAY_SPEED_MIN)
            {
                // 最小値未満
                return false;
            }

            if (fValue > PLAY_SPEED_MAX)
            {
                // 最大値超過
                return false;
            }

            return true;
        }



        //*********************************************************
        // 関　数  :  IsValidPlaySpeedDigits
        //
        // 動  作  :  再生速度値の少数桁数判定
        //
        // 戻り値  :  true   OK
        //            false  NG
        //
        // 引　数  :  strText    入力テキスト
        //            
        // 備　考  :  制約条件
        //             小数点以下最大2桁
        //---------------------------------------------------------
        public static bool IsValidPlaySpeedDigits(string strText)
        {
            float fValue;

            // 数値条件を満たしていること
            if (IsValidPlaySpeedFormat(strText, out fValue))
            {
                // 小数点がある場合、小数点以下の判定
                int iResult = strText.IndexOf(decimalPoint);
                // A trailing separator, as in "1.", has no decimal part, so it passes this check.
                // The index is taken on strText, so a leading X does not shift the count.
                if ((iResult >= 0) && (strText.Length > iResult + 1))
                {
                    // 小数点以下桁数判定
                    string strDec = strText.Substring(iResult + 1);
                    if (strDec.Length > PLAY_SPEED_MAX_DECIMAL_PLACES)
                    {
                        // 「小数点以下最大桁数」以下を満たさない
                        return false;
                    }
                }
                return true;
            }
            return false;
        }



        //*********************************************************
        // 関　数  :  IsValidStartSequenceNoFormat
        //
        // 動  作  :  再生開始SEQNo書式のバリデーション
        //
        // 戻り値  :  true   書式正常
        //            false  書式不正
        //
        // 引　数  :  strText    入力テキスト
        //            nValue     変換後の数値
        //
        // 備　考  :  - 先頭の 'X' or 'x' は不要
        //            - 数値以外の文字は不正とする。
        //---------------------------------------------------------
        public static bool IsValidStartSequenceNoFormat(string strText, out int nValue)
        {
            // 数値以外の文字を確認
            for (int i = 0; i < strText.Length; i++)
            {
                char c = strText[i];
                // Only digits pass, so a sign, spaces and X are all rejected. An empty string
                // passes this loop and is rejected by TryParse.
                if (!char.IsDigit(c))
                {
                    // 数値以外は不正
                    nValue = 0;
                    return false;
                }
            }


            // 数値化
            if (!int.TryParse(strText, out nValue))
            {
                nValue = 0;
                return false;
            }


            // 有効な書式
            return true;

        }



        //*********************************************************
        // 関　数  :  IsValidStartSequenceNoValue
        //
        // 動  作  :  再生開始SEQNo値の範囲判定
        //
        // 戻り値  :  true   OK
        //            false  NG
        //
        // 引　数  :  nValue     数値
        //            
        // 備　考  :  制約条件
        //             最小値 0 <= 最大値 500
        //---------------------------------------------------------
        public static bool IsValidStartSequenceNoValue(int nValue)
        {
            // The format check allows only digits, so negative values reach this method only from
            // other callers.
            if(nValue < START_SEQ_NO_MIN)
            {
                // 最小値未満
                return false;
            }

            if(nValue > START_SEQ_NO_MAX)
            {
                // 最大値超過
                return false;
            }

            return true;
        }


        //*********************************************************
        // 関　数  :  CreateDecimalPoint
        //
        // 動  作  :  小数点記号取得
        //
        // 戻り値  :  小数点記号
        //
        // 引　数  :  無し
        //            
        // 備　考  :  無し
        //---------------------------------------------------------
        static char CreateDecimalPoint()
        {
            double db1 = 1.1;
            string str1 = db1.ToString();

            char decimalPoint = '.';

            // 小数点記号は2文字目に含まれる
            if (str1.Length > 2)
            {
                // Example: 1.1 formats as "1.1" or "1,1", so index 1 holds '.' or ','.
                char dp = str1[1];

                // Only '.' and ',' are accepted; any other character at that index falls back to
                // '.'.
                if ((dp == '.') || (dp == ','))
                {
                    // 小数点記号
                    decimalPoint = dp;
                }
                else
                {
                    // それ以外
                    decimalPoint = '.';
                }
            }


            return decimalPoint;
        }

    }
}
