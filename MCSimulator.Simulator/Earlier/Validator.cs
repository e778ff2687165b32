/*
 * Checks and normalizes two kinds of user input: a playback speed and a start sequence number.
 * Speed text may begin with X or x; IsValidPlaySpeedFormat checks its characters and parses it,
 * FormatPlaySpeed adds the range check and rebuilds the text with an X prefix, and
 * IsValidPlaySpeedDigits limits the decimal places. All speed checks share one decimal separator,
 * read from the current culture when the class is first used. Start sequence numbers must be
 * digits only and lie between 0 and 500 inclusive.
 */
using System;

namespace MCSimulator.Simulator {
    /// <summary>
    /// Simulator形式クラス
    /// </summary>
    internal static class Validator {
        /// <summary>
        /// 再生での速度指定時の速度の最小値
        /// </summary>
        public const float PLAY_SPEED_MIN = 0.01f;

        /// <summary>
        /// 再生での速度指定時の速度の最大値
        /// </summary>
        public const float PLAY_SPEED_MAX = 100.0f;

        /// <summary>
        /// 再生での速度指定時の速度の小数点以下桁数（最大値）
        /// </summary>
        public const int  PLAY_SPEED_MAX_DECIMAL_PLACES = 2;

        /// <summary>
        /// 開始シーケンスNoの指定時の値の最小値
        /// </summary>
        public const int START_SEQ_NO_MIN = 0;

        /// <summary>
        /// 開始シーケンスNoの指定時の値の最大値
        /// </summary>
        public const int START_SEQ_NO_MAX = 500;

        /// <summary>
        /// 入力された再生速度に、フォーマットとして不正な文字が含まれていないかを確認します。
        /// </summary>
        /// <param name="strText">再生速度テキスト</param>
        /// <param name="fValue">変換結果値</param>
        /// <returns>不正な文字が含まれていないときtrue、さもなくばfalse</returns>
        public static bool IsValidPlaySpeedFormat(string strText, out float fValue) {
            string strWork;
            bool bMagnification = false;
            // Empty text skips prefix stripping. The parse at the end then fails, so the method
            // returns false.
            if (strText.Length >= 1) {
                if (strText[0] == 'X' || strText[0] == 'x') {
                    strWork = strText.Substring(1);  // 先頭の"X"を削除
                    bMagnification = true;
                }
                else {
                    strWork = strText;
                }
            }
            else {
                strWork = strText;
            }

            // Every remaining character must be a digit or the culture's separator, so signs,
            // spaces and a second X are rejected. For example, "X1.5" leaves "1.5", which passes
            // this loop.
            for (int nIndex = 0; nIndex < strWork.Length; nIndex++) {
                char cChar = strWork[nIndex];
                if (!char.IsDigit(cChar)  &&  cChar != decimalPoint) {
                    fValue = 0.0f;
                    return false;
                }
            }
            
            // With an X prefix, a value that starts with the separator, such as "X.5", is
            // rejected. Without the prefix, ".5" still reaches TryParse. A lone "X" leaves empty
            // text, which also fails here.
            if (!bMagnification  ||  strWork.Length < 1  ||  strWork[0] != decimalPoint) {
                if (float.TryParse(strWork, out fValue)) {
                    return true;
                }
            }

            fValue = 0.0f;
            return false;
        }

        /// <summary>
        /// 入力された再生速度のフォーマットを整える。
        /// </summary>
        /// <param name="strText">再生速度テキスト</param>
        /// <param name="strFormatted">フォーマットに不正な文字が含まれていないとき、フォーマットを整えた再生速度、さもなくば空文字列</param>
        /// <returns>不正な文字が含まれていないときtrue、さもなくばfalse</returns>
        public static bool FormatPlaySpeed(string strText, out string strFormatted) {
            float fValue;
            if (IsValidPlaySpeedFormat(strText, out fValue)  &&  IsValidPlaySpeedValue(fValue)) {
                // 値の指定範囲内
                // 値をフォーマット
                strFormatted = "X" + fValue.ToString("R");
                return true;
            }
            else {
                // 何もしない
                strFormatted = "";
            }
            return false;
        }

        /// <summary>
        /// 再生速度が範囲内か判定する
        /// </summary>
        /// <param name="fValue">判定する再生速度</param>
        /// <returns>範囲内ならtrue, 範囲外ならfalse</returns>
        public static bool IsValidPlaySpeedValue(float fValue) {
            if (fValue >= PLAY_SPEED_MIN  &&  fValue <= PLAY_SPEED_MAX) {
                return true;
            }
            return false;        
        }

        /// <summary>
        /// 入力された再生速度の小数点以下有効桁数が指定桁数以内か確認します。
        /// </summary>
        /// <param name="strText">再生速度テキスト</param>
        /// <returns>指定桁数以内のときtrue、さもなくばfalse</returns>
        public static bool IsValidPlaySpeedDigits(string strText) {
            float fValue;
            if (IsValidPlaySpeedFormat(strText, out fValue)) {
                // 不正な文字がないとき
                // 小数点以下の桁数を判定
                int nPos = strText.IndexOf(decimalPoint);
                // A separator with nothing after it counts as zero decimal places.
                if (nPos >= 0  &&  strText.Length > nPos + 1) {
                    // 小数点の後にまだ文字があるとき
                    string strWork = strText.Substring(nPos + 1);
                    if (strWork.Length > PLAY_SPEED_MAX_DECIMAL_PLACES) {
                        // 指定超えているとき
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 入力された開始シーケンスNoが正常な形式か確認します。
        /// </summary>
        /// <param name="strText">開始シーケンスNoテキスト</param>
        /// <param name="nValue">テキストの値(int変換成功時のみ)</param>
        /// <returns>変換成功ならtrue、さもなくばfalse</returns>
        public static bool IsValidStartSequenceNoFormat(string strText, out int nValue) {            
            // 数字のみか確認(マイナス符号なし)
            for (int nIndex = 0; nIndex < strText.Length; nIndex++) {
                // Only digits pass, so minus and plus signs are rejected.
                if (!char.IsDigit(strText[nIndex])) {
                    nValue = 0;
                    return false;
                }
            }

            // 変換できるか確認
            if (int.TryParse(strText, out nValue)) {
                return true;
            }

            // Reached for empty text, or for digit strings too large for an int, such as
            // "99999999999".
            nValue = 0;
            return false;
        }

        /// <summary>
        /// 開始シーケンスNoが範囲内か判定する
        /// </summary>
        /// <param name="nValue">判定する開始シーケンスNo</param>
        /// <returns>範囲内ならtrue, 範囲外ならfalse</returns>
        public static bool IsValidStartSequenceNoValue(int nValue) {            
            // 入力されている文字の数値を判定
            if (nValue >= START_SEQ_NO_MIN  &&  nValue <= START_SEQ_NO_MAX) {
                // Both bounds are inclusive, so 0 and 500 are accepted.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 小数点を作る。
        /// </summary>
        /// <returns>システムロケールで定義された小数点記号</returns>
        private static char CreateDecimalPoint() {
            char cDecimalPoint = '.';

            // 環境ごとに異なる小数点の取得し、0.0区切り文字として実装
            double nValue = 1.1;
            // Formatting 1.1 in the current culture gives text like "1.1" or "1,1", and index 1
            // holds the separator. Any other character leaves the default '.'.
            string strNum = nValue.ToString();
            if (strNum.Length > 2) {
                char cChar = strNum[1];
                if (cChar == '.'  ||  cChar == ',') {
                    cDecimalPoint = cChar;
                }
            }
            return cDecimalPoint;
        }

        /// <summary>
        /// Computed once when the type initializes. A later culture change on the thread is not
        /// seen by the speed checks.
        /// </summary>
        private static char decimalPoint = CreateDecimalPoint();
    }
}
