using System;

namespace SFCEditor
{
    /// <summary>
    /// Summary description for SFCPhysicalAddress.
    /// </summary>
    public class SFCPhysicalAddress
    {
        /// <summary>
        /// Maximuml digit length of channel number.
        /// </summary>
        private const int MAX_CHANNEL_DIGIT_LENGTH = 4;

        /// <summary>
        /// Digit length of bit number.
        /// </summary>
        private const int BIT_DIGIT_LENGTH = 2;

        /// <summary>
        /// Symbol prefix of this address.
        /// </summary>
        private const string SYMBOL_PREFIX = "__pa_";

        /// <summary>
        /// Avaibale address areas.
        /// </summary>
        private const string ADDRESS_AREA_LIST = "AHW";

        /// <summary>
        /// Physical address.
        /// </summary>
        private string address;

        /// <summary>
        /// The symbol name for physical address.
        /// </summary>
        private string symbolName;





        /// <summary>
        /// Gets address.
        /// </summary>
        public string Address
        {
            get { return(address); }
            set
            {
                // An input that fails normalisation leaves address empty and symbolName unchanged,
                // so IsAvailable turns false while the old symbol name is kept.
                address	= NormalizePhysicalAddress(value);

                if (IsAvailable)
                    symbolName	= ConvertAddressToSymbolName(address);

                return;
            }
        }

        /// <summary>
        /// Gets and sets SymbolName of this address.
        /// </summary>
        public string SymbolName
        {
            get { return(symbolName); }
            set
            {
                address		= ConvertSymbolNameToAddress(value);

                if (IsAvailable)
                    symbolName	= value;

                return;
            }
        }

        /// <summary>
        /// Gets whether this address is avaialable form or not.
        /// </summary>
        /// <remarks>
        /// When the address string format is wrong, this returns false.
        /// </remarks>
        public bool IsAvailable
        {
            // Every conversion returns an empty string on bad input, so emptiness is the only
            // failure signal.
            get { return(address != string.Empty); }
        }




        /// <summary>
        /// Class constructor.
        /// </summary>
        public SFCPhysicalAddress()
        {
            address		= string.Empty;
            symbolName	= string.Empty;
            return;
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="address">
        /// Physical address in normal form.
        /// </param>
        public SFCPhysicalAddress(string address):this()
        {
            Address		= address;
            return;
        }




        /// <summary>
        /// Normalizes physical address.
        /// </summary>
        /// <param name="address">
        /// Source string of physical address.
        /// </param>
        /// <returns></returns>
        private string NormalizePhysicalAddress(string inputText)
        {
            string	str				= string.Empty;
            // Upper-casing lets area letters be typed in lower case; a null input throws here.
            string	addressText		= inputText.Trim().ToUpper();
            // Leading zeros aside, each number has at most nine digits, so the Int32 parses below
            // cannot overflow; longer numbers are rejected like any other bad format.
            System.Text.RegularExpressions.Regex	checkFormatRegEx
                = new System.Text.RegularExpressions.Regex("^[AHW]{0,1}((0*[0-9]{1,9}\\.0*[0-9]{1,9})|(0*[0-9]{1,9}))$");
            System.Text.RegularExpressions.Match	checkFormatMatch
                = checkFormatRegEx.Match(addressText);
            if (checkFormatMatch.Success)
            {
                string		strArea			= string.Empty;
                string		strAddress		= string.Empty;
                System.Text.RegularExpressions.Regex	areaSearchRegEx
                    = new System.Text.RegularExpressions.Regex("^[AHW]");
                System.Text.RegularExpressions.Match	areaSearchMatch
                    = areaSearchRegEx.Match(addressText);
                if (areaSearchMatch.Success)
                {
                    strArea			= addressText[0].ToString();
                    strAddress		= addressText.Remove(0, 1);
                }
                else
                {
                    strAddress		= addressText;
                }

                string		strChannel		= string.Empty;
                string		strBit			= string.Empty;
                string[]	strCancomSplit	= strAddress.Split(".".ToCharArray());
                if (strCancomSplit.Length == 1)
                {
                    // A bare number is padded to at least three digits and its last two digits
                    // become the bit, so "5" gives "005" (channel "0", bit "05") and "1203" gives
                    // channel "12", bit "03".
                    strAddress		= string.Format("{0:000}", Int32.Parse(strAddress));
                    strChannel		= strAddress.Substring(0, strAddress.Length - BIT_DIGIT_LENGTH);
                    strBit			= strAddress.Substring(strAddress.Length - BIT_DIGIT_LENGTH, BIT_DIGIT_LENGTH);
                }
                else
                {
                    // With a dot, leading zeros are dropped from the channel and the bit is padded
                    // to two digits, so "W0012.3" gives "W12.03"; a bit over 99 gives three digits
                    // and the address is rejected.
                    strChannel		= Int32.Parse(strCancomSplit[0]).ToString();
                    strBit			= string.Format("{0:00}", Int32.Parse(strCancomSplit[1]));
                }

                // Only four channel digits are accepted, so normalised addresses run from "0.00"
                // to "9999.99" with an optional area letter.
                if (strChannel.Length <= MAX_CHANNEL_DIGIT_LENGTH
                    && strBit.Length == BIT_DIGIT_LENGTH)
                {
                    str				= string.Format("{0}{1}.{2}", strArea, strChannel, strBit);
                }
            }

            return(str);
        }



        /// <summary>
        /// Converts normalized address to symbol name.
        /// </summary>
        /// <param name="normalizedAddress">
        /// Normalized address.
        /// </param>
        /// <returns>
        /// Symbol name.
        /// </returns>
        private string ConvertAddressToSymbolName(string normalizedAddress)
        {
            string	str		= string.Empty;

            // Normalised form "H12.03" becomes "__pa_H12_03"; ConvertSymbolNameToAddress reverses
            // this exactly.
            str				= normalizedAddress.Replace('.', '_');
            str				= SYMBOL_PREFIX + str;

            return(str);
        }




        /// <summary>
        /// Converts symbol name to normalized address.
        /// </summary>
        /// <param name="symbol">
        /// Symbol name.
        /// </param>
        /// <returns>
        /// Normalized address.
        /// </returns>
        private string ConvertSymbolNameToAddress(string symbol)
        {
            string	str			= string.Empty;

            //	Check symbol format.
            string	channelDigitLengthText	= MAX_CHANNEL_DIGIT_LENGTH.ToString();
            string	bitDigitLengthText		= BIT_DIGIT_LENGTH.ToString();
            // The symbol must already be normalised (up to four channel digits, exactly two bit
            // digits), so "__pa_12_3" is rejected and gives an empty address.
            System.Text.RegularExpressions.Regex	checkRegEx
                = new System.Text.RegularExpressions.Regex(
                    "^" + SYMBOL_PREFIX
                    + "[AHW]{0,1}" + "[0-9]{1," + channelDigitLengthText + "}" + "_"
                    + "[0-9]{" + bitDigitLengthText + "}" + "$");
            System.Text.RegularExpressions.Match	checkMatch
                = checkRegEx.Match(symbol);

            //	Convert to normalized address.
            if (checkMatch.Success)
            {
                //	Remove prefix.
                str			= symbol.Remove(0, SYMBOL_PREFIX.Length);

                //	Convert delimiter.
                str			= str.Replace('_', '.');
            }

            return(str);
        }
    }
}
