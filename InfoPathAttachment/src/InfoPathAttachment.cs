using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

// ' The file concatenates 3 things in the following order.
// ' 1. Fixed length header
// ' 2. Variable length filename
// ' 3. File data
//' Filename and file data are stored as plain bytes

namespace InfoPathAttachment
{
    public class InfoPathAttachment
    {
        /// <summary>
        /// Sequential layout with Pack=1 places the six Int32 fields as 24 bytes in declaration
        /// order, in native byte order. This order is the header layout, so reordering or adding
        /// fields breaks both encoding and decoding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        private struct AttachmentStructure
        {
            public Int32 Signature;
            public Int32 HeaderSize;
            public Int32 InfopathVersion;
            public Int32 Reserved;
            public Int32 Filesize;
            public Int32 FilenameCharLen;
        }

        public string FileName;
        public byte[] FileData;

        /// <summary>
        /// Gives the length of the Base64 text for cb bytes, padding included. For example, 24
        /// bytes give 8 groups, which is 32 characters, and 20 bytes give 28 characters.
        /// </summary>
        public static int Base64EncodedLength(int cb)
        {
            return Convert.ToInt32(Math.Round(Math.Ceiling((cb / 3.0d)) * 4.0d));
        }

        // ByteToHeader Structure
        // Marshal the contents of the byte array as a AttachmentHeader struct.
        // Returns empty structure if there are insufficient bytes.
        // @param rg byte[] containing image
        // @return AttachmentHeader structure containing attachment header information.
        private static AttachmentStructure BytesToHeaderStructure(byte[] rg)
        {
            // With fewer bytes than the struct, this returns a header whose Signature is 0, which
            // then fails the signature check in DecodeAttachment.
            int size = Marshal.SizeOf(typeof(AttachmentStructure));
            if (rg.Length < size)
            {
                return (new AttachmentStructure());
            }
            IntPtr i = Marshal.AllocHGlobal(size);

            Marshal.Copy(rg, 0, i, size);
            AttachmentStructure s = (AttachmentStructure)Marshal.PtrToStructure(i, typeof(AttachmentStructure));
            Marshal.FreeHGlobal(i);

            return s;
        }

        /// <summary>
        /// The signature must stay equal to the value DecodeAttachment checks. headerSize must
        /// equal the struct size minus one Int32 (24 - 4 = 20), or decoding rejects the header.
        /// </summary>
        private static AttachmentStructure NewHeaderStructure(string filename, byte[] fileData, int headerSize = 20, int infoPathVersion = 1, int signature = 1095125447, int reserved = 0)
        {
            AttachmentStructure structAttachment = new AttachmentStructure();
            structAttachment.Signature = signature;
            structAttachment.HeaderSize = headerSize;
            structAttachment.InfopathVersion = infoPathVersion;
            structAttachment.Reserved = reserved;
            // Counts UTF-16 code units, and no terminator is written, so the decoder reads exactly
            // twice this many bytes for the name.
            structAttachment.FilenameCharLen = filename.Length;
            structAttachment.Filesize = fileData.Length;

            return structAttachment;
        }

        public static string EncodeFileToBase64(string filename, byte[] fileData)
        {
            return Convert.ToBase64String(EncodeFileToByteArray(filename, fileData));
        }

        public static byte[] EncodeFileToByteArray(string filename, byte[] fileData)
        {
            const int default_headerSize = 20;
            const int default_infoPathVersion = 1;
            const int default_signature = 1095125447;
            const int default_reserved = 0;

            //' Generate the header as a byte stream and then encode it.
            AttachmentStructure structAttachmentHeader = NewHeaderStructure(filename, fileData, default_headerSize, default_infoPathVersion, default_signature, default_reserved);

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(AttachmentStructure)));
            Marshal.StructureToPtr(structAttachmentHeader, structPtr, true);
            byte[] headerBytes = new byte[Marshal.SizeOf(typeof(AttachmentStructure))];
            Marshal.Copy(structPtr, headerBytes, 0, Marshal.SizeOf(structAttachmentHeader));
            Marshal.FreeHGlobal(structPtr);
            
            // Append the 3 byte arrays into the complete message
            int byteCount = headerBytes.Length + (filename.Length * 2) + fileData.Length;
            
            var message = new byte[byteCount];
            var start = 0;
            Array.Copy(headerBytes, 0, message, start, headerBytes.Length);
            start += headerBytes.Length;

            var filenameBytes = Encoding.Unicode.GetBytes(filename);
            Array.Copy(filenameBytes, 0, message, start, filenameBytes.Length);
            start += filenameBytes.Length;

            Array.Copy(fileData, 0, message, start, fileData.Length);

            return message;
        }

        public static InfoPathAttachment DecodeAttachment(string InnerTextAttachment)
        {
            int headerEncodedLen;
            int expectedLen;
            AttachmentStructure headerStructure = new AttachmentStructure();

            // Grab the (encoded) Base64 length of the header
            headerEncodedLen = Base64EncodedLength(Marshal.SizeOf(headerStructure.GetType()));
            if (InnerTextAttachment.Length < headerEncodedLen)
            {
                // input string is not long enough to include header
                throw new Exception("Encoded string is not long enough to include header.");
            }

            // The 24-byte header is a multiple of 3, so its 32 characters end on a Base64 group
            // boundary and decode alone. The payload's padding then falls at the end of its own
            // slice.
            byte[] bytes = Convert.FromBase64String(InnerTextAttachment.Substring(0, headerEncodedLen));
            
            // Populate the struct
            headerStructure = BytesToHeaderStructure(bytes);

            if (!(headerStructure.Signature.Equals(1095125447)))
            {
                throw new Exception("Signature does not match InfoPath attachment signature.");
            }
            // Validate the size of the header
            int structSize = Marshal.SizeOf(headerStructure.GetType()) - sizeof(Int32);
            if (!(headerStructure.HeaderSize.Equals(structSize)))
            {
                throw new Exception("Header size does not match expected size.");
            }

            // Initialize attachment
            InfoPathAttachment attachment = new InfoPathAttachment();

            // Grab the (encoded) Base64 length of the payload (filename and data)
            expectedLen = Base64EncodedLength((headerStructure.FilenameCharLen * 2) + headerStructure.Filesize);

            // Characters beyond header plus payload are ignored. Only the first headerEncodedLen +
            // expectedLen are decoded.
            if (InnerTextAttachment.Length < headerEncodedLen + expectedLen)
            {
                // input string is not long enough to include payload
                throw new Exception("Encoded string is not long enough to include body.");
            }

            bytes = Convert.FromBase64String(InnerTextAttachment.Substring(headerEncodedLen, expectedLen));

            // Populate the filename and filedata
            attachment.FileName = Encoding.Unicode.GetString(bytes, 0, (headerStructure.FilenameCharLen * 2));
            attachment.FileData = new byte[headerStructure.Filesize];
            Array.Copy(bytes, (headerStructure.FilenameCharLen * 2), attachment.FileData, 0, headerStructure.Filesize);

            return attachment;
        }
    }
}
