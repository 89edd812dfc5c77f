using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace TissuePaper
{
    
    public class Base64
    {

        public static string Encode(string Source)
        {

            /*
             * Cast all chars to a byte
             */
            ArrayList bytes = new ArrayList();
            // Convert.ToByte throws OverflowException for any char above 255, so this keeps only
            // single-byte characters and rejects the rest instead of truncating them.
            foreach(char ch in Source.ToCharArray()) bytes.Add(Convert.ToByte(ch));

            byte[] bArray = (byte[])bytes.ToArray(typeof(byte));
            return Convert.ToBase64String(bArray, 0, bArray.Length);

        }

        public static string Decode(string Source)
        {

            try
            {

                // Malformed input, such as a length that is not a multiple of four or characters
                // outside the Base64 alphabet, is caught below and turned into a marker string
                // rather than an exception. Each byte becomes the char of that code, as Encode
                // takes it.
                return System.Text.Encoding.GetEncoding(28591).GetString(Convert.FromBase64String(Source));

            }
            catch(FormatException)
            {
                // Callers get this text in place of decoded output, so it cannot be told apart
                // from a payload that really decodes to it.
                return "[Not Base64 Encoded]";
            }

        }

    }

    public class Url
    {

        public static string EncodeFull(string Source)
        {

            /*
             * Percent-encode every char as its hex byte value
             */
            StringBuilder sb = new StringBuilder();
            // Every char is escaped, letters included. For example "A b" becomes "%41%20%62",
            // three characters per input char, and chars above 255 throw.
            foreach(char ch in Source.ToCharArray()) sb.Append("%").Append(Convert.ToByte(ch).ToString("X2"));

            return sb.ToString();

        }


        public static string DecodeFull(string Source)
        {

            /* 
             * Urldecode it.
             * 
             * Note: each escaped byte becomes the char of that code (ISO-8859-1), as EncodeFull
             * writes it.
             */
            return HttpUtility.UrlDecode(Source, Encoding.GetEncoding(28591));

        }

        /// <summary>
        /// Unlike EncodeFull, unreserved characters pass through unchanged and a space becomes '+'.
        /// </summary>
        public static string EncodeSafe(string Source)
        {

            /* 
             * Runs the provided source string through the urlencode algorithm.
             * 
             * Note: this is configured to encode to a utf-8 standard output.
             */
            return HttpUtility.UrlEncode(Source);

        }

        public static string DecodeSafe(string Source)
        {

            /*
             * Just decode it using the urldecode provided
             */
            return HttpUtility.UrlDecode(Source);

        }

    }

    public class Rot
    {

        /// <summary>
        /// Only the letters A to Z and a to z are shifted and everything else is copied as it is.
        /// Rotation is taken modulo 26 and must not be negative, or Convert.ToByte throws.
        /// </summary>
        public static string Encode(string Source,int Rotation)
        {

            /*
             * Prepare the string builder we use to store
             */
            StringBuilder sb = new StringBuilder();
            Rotation %= 26;

            /*
             * Loop through all of the chars in the string
             */
            foreach(char ch in Source)
            {

                /*
                 * If the character is an ASCII letter, then
                 */
                if(ch < 128 && Char.IsLetter(ch))
                {

                    /*
                     * Convert to a byte
                     */
                    byte chByte = Convert.ToByte(ch);

                    /*
                     * If it's an a
                     */
                    if(chByte - Convert.ToByte('a') >= 0)
                    {

                        /*
                         * Check to see if it's within 26 chars after it
                         */
                        if(chByte - Convert.ToByte('a') + 1 + Rotation <= 26)
                        {
                            // The shifted letter stays within 'a' to 'z' when offset + 1 +
                            // Rotation is at most 26.
                            chByte = (byte)(chByte + Convert.ToByte(Rotation));
                        }
                        else
                        {
                            // Wraps past 'z'. For example, with 'y' (offset 24) and Rotation 3, 24
                            // + 1 + 3 = 28 > 26, so 'y' + 3 - 26 gives 'b'.
                            chByte = (byte)(chByte + Convert.ToByte(Rotation));
                            chByte = (byte)(chByte - 26);
                        }

                        /*
                         * Append it to the string builder
                         */
                        sb.Append(Convert.ToChar(chByte));

                    }
                    else /* If it's an A */
                    {

                        /*
                         * Check to see if it's within 26 chars after it
                         */
                        if(chByte - Convert.ToByte('A') + 1 + Rotation <= 26)
                        {
                            // Any letter below 'a' takes this branch, so this offset is counted
                            // from 'A'.
                            chByte = (byte)(chByte + Convert.ToByte(Rotation));
                        }
                        else
                        {
                            // Same wrap for capitals: 'Z' with Rotation 1 gives 'Z' + 1 - 26 =
                            // 'A'.
                            chByte = (byte)(chByte + Convert.ToByte(Rotation));
                            chByte = (byte)(chByte - 26);
                        }

                        /*
                         * Append it to the string builder
                         */
                        sb.Append(Convert.ToChar(chByte));

                    }

                }
                else /* If it's not a letter, append the char */
                {
                    // Digits, punctuation and whitespace are kept in place, so the output has the
                    // same length as the input.
                    sb.Append(ch);
                }

            }

            /*
             * Return the result 
             */
            return sb.ToString();


        }

    }

    public class MD5
    {

        public static string Encode(string Source)
        {
            /*
             * Create the output string builder
             */
            StringBuilder sb = new StringBuilder();

            /*
             * Prepare the MD5 Provider
             */
            System.Security.Cryptography.MD5 crypto = new MD5CryptoServiceProvider();

            /*
             * Cast all chars to a byte
             */
            ArrayList bytes = new ArrayList();
            // Each char becomes one byte, so the digest matches other tools only for text whose
            // chars are all below 256. Higher chars throw.
            foreach(char ch in Source.ToCharArray()) bytes.Add(Convert.ToByte(ch));

            /*
             * Convert the arraylist to a byte array, then
             */
            byte[] bArray = (byte[])bytes.ToArray(typeof(byte));

            /*
             * Compute the hash
             */
            byte[] hmStringToEncrypt = crypto.ComputeHash(bArray);

            /*
             * Foreach byte in hash
             */
            foreach(byte by in hmStringToEncrypt) sb.Append(by.ToString("X2"));

            // Uppercase hex, two characters per byte, which gives 32 characters for the 16-byte
            // MD5 digest.
            return sb.ToString();

        }

    }

    public class SHA1
    {

        public static string Encode(string Source)
        {
            /*
             * Create the output string builder
             */
            StringBuilder sb = new StringBuilder();

            /*
             * Prepare the SHA1 Provider
             */
            System.Security.Cryptography.SHA1 crypto = new SHA1CryptoServiceProvider();

            /*
             * Cast all chars to a byte
             */
            ArrayList bytes = new ArrayList();
            foreach(char ch in Source.ToCharArray()) bytes.Add(Convert.ToByte(ch));

            /*
             * Convert the arraylist to a byte array, then
             */
            byte[] bArray = (byte[])bytes.ToArray(typeof(byte));

            /*
             * Compute the hash
             */
            byte[] hmStringToEncrypt = crypto.ComputeHash(bArray);

            /*
             * Foreach byte in hash
             */
            foreach(byte by in hmStringToEncrypt) sb.Append(by.ToString("X2"));

            // Uppercase hex of the 20-byte digest, 40 characters in all.
            return sb.ToString();


        }

    }

}
