/*
 * Turns a print string into the byte stream for the printer by splitting it around two marker tags
 * read from the resource table. Text between a pair of the first tag becomes a QR code and text
 * between a pair of the second becomes a barcode; the surrounding text is unescaped and encoded.
 * The pieces are appended in the order head, QR code, middle text, barcode, tail.
 */
namespace RenteRa
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;

    public class PrinterContent
    {
        public static byte[] GetByte(string _content, Encoding _Encode)
        {
            // Round-trips the text through the encoding, so tag positions are found in the form
            // the encoding can reproduce.
            _content = _Encode.GetString(_Encode.GetBytes(_content));
            string qrTag = GetResourceText(468);
            string barTag = GetResourceText(502);
            // Only the first and last occurrence of each tag count; any occurrences in between
            // stay inside the enclosed text.
            int qrStart = _content.IndexOf(qrTag);
            int qrEnd = _content.LastIndexOf(qrTag);
            int barStart = _content.IndexOf(barTag);
            int barEnd = _content.LastIndexOf(barTag);

            string head;
            string qrText;
            string middle = null;
            string barText;
            string tail;
            List<byte> list = new List<byte>();

            // A tag at index 0 counts as absent, since the test is greater than zero.
            if (qrStart > 0)
            {
                head = _content.Substring(0, qrStart);
                // The first 15 characters from the opening tag are skipped; e.g. qrStart 10 and
                // qrEnd 40 give text starting at 25 with length 40 - 10 - 15 = 15.
                qrText = _content.Substring(qrStart + 15, (qrEnd - qrStart) - 15);
                if (barStart > 0)
                {
                    // Middle text is taken only when the barcode starts after the QR block ends;
                    // otherwise middle stays null and nothing between them is printed.
                    if (barStart > qrEnd)
                    {
                        middle = _content.Substring(qrEnd + 15, (barStart - qrEnd) - 15);
                    }
                    // The barcode tag uses an offset of 16 in the same way as the QR tag uses 15.
                    barText = _content.Substring(barStart + 16, (barEnd - barStart) - 16);
                    tail = _content.Substring(barEnd + 16);
                }
                else
                {
                    barText = null;
                    tail = _content.Substring(qrEnd + 15);
                }
            }
            else
            {
                qrText = null;
                if (barStart > 0)
                {
                    head = _content.Substring(0, barStart);
                    barText = _content.Substring(barStart + 16, (barEnd - barStart) - 16);
                    tail = _content.Substring(barEnd + 16);
                }
                else
                {
                    head = _content;
                    tail = null;
                    barText = null;
                }
            }

            // Pieces that are null, empty or whitespace only are skipped; Regex.Unescape turns
            // escape sequences such as \n into real characters before encoding.
            if (!string.IsNullOrWhiteSpace(head))
            {
                list.AddRange(_Encode.GetBytes(Regex.Unescape(head)));
            }
            if (!string.IsNullOrWhiteSpace(qrText))
            {
                // Enclosed text is rendered into printer bytes by CommonHelper instead of being
                // encoded as characters.
                list.AddRange(CommonHelper.BarCodes.GetQrCode(qrText, 25));
            }
            if (!string.IsNullOrWhiteSpace(middle))
            {
                list.AddRange(_Encode.GetBytes(Regex.Unescape(middle)));
            }
            if (!string.IsNullOrWhiteSpace(barText))
            {
                list.AddRange(CommonHelper.BarCodes.GetBarCode(barText, 40, 10));
            }
            if (!string.IsNullOrWhiteSpace(tail))
            {
                list.AddRange(_Encode.GetBytes(Regex.Unescape(tail)));
            }
            return list.ToArray();
        }

        public static string GetTestPrinterContent
        {
            get
            {
                // Fetched from the resource table on each access.
                return GetResourceText(538);
            }
        }

        private static string GetResourceText(int id)
        {
            return (string) ResourceLookup.ResourceLookup.GetString(id);
        }
    }
}
