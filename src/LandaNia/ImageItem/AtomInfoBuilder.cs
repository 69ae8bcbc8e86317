/*
 * Reads a file as a sequence of atoms, each a big-endian size followed by a four-character key,
 * and fills an AtomInfo from three atoms nested inside top-level free atoms. sifo gives frame size
 * and file-break counts, satt gives overlap and multi-screen layout, and thum gives the thumbnail.
 * ReadAtom opens the file and parseAtom walks the top level, using isFreeAtom and getAtomType to
 * read each header. parseFreeAtom walks the children of a free atom and hands each to its parser.
 * The three _parsed flags are shared by these walks and let scanning stop once all three atoms are
 * seen.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Drawing.Imaging;

namespace LandaNia.ImageItem
{
    class AtomInfoBuilder
    {
        const string kAtomPropertyNameKeyFtyp = "ftyp";
        const string kAtomPropertyNameKeyFree = "free";
        const string kAtomPropertyNameKeyPinfo = "pifo";
        const string kAtomPropertyNamekeySinfo = "sifo";
        const string kAtomPropertyNameKeySatt = "satt";
        const string kAtomPropertyNameKeyThum = "thum";
        /// <summary>
        /// getAtomPropertyType produces only free, sifo, satt and thum; every other key, including
        /// ftyp and pifo, maps to Unknown and is skipped.
        /// </summary>
        private enum AtomPropertyType
        {
            AtomPropertyTypeUnknown,
            AtomPropertyTypeFTYP,
            AtomPropertyTypeFREE,
            AtomPropertyTypePINFO,
            AtomPropertyTypeSINFO,
            AtomPropertyTypeSATT,
            AtomPropertyTypeTHUM
        }

        string _filePath;

        bool _parsedSinfo = false;
        bool _parsedSatt = false;
        bool _parsedThum = false;

        /// <summary>
        /// Combines the size bytes most significant first; length must be 4 or 8, and anything else
        /// gives 0. For example 00 00 01 18 gives 280.
        /// </summary>
        private ulong getAtomSize(byte[] bytes, int length)
        {
            ulong atomSize = 0;

            if (length == 4)
            {
                atomSize = ((ulong)bytes[0] << 24) + ((ulong)bytes[1] << 16) + ((ulong)bytes[2] << 8) + ((ulong)bytes[3]);
            }
            else if (length == 8)
            {
                atomSize = (((ulong)bytes[0] << 56) + ((ulong)bytes[1] << 48) + ((ulong)bytes[2] << 40) + ((ulong)bytes[3] << 32)
                    + ((ulong)bytes[4] << 24) + ((ulong)bytes[5] << 16) + ((ulong)bytes[6] << 8) + ((ulong)bytes[7]));
            }
            return atomSize;
        }

        private AtomInfoBuilder.AtomPropertyType getAtomPropertyType(byte[] data)
        {
            AtomPropertyType type = AtomPropertyType.AtomPropertyTypeUnknown;

            // ASCII decoding of the four key bytes; the switch match is exact and case-sensitive.
            string keyString = Encoding.ASCII.GetString(data);

            switch (keyString)
            {
                case kAtomPropertyNameKeyFree:
                    type = AtomPropertyType.AtomPropertyTypeFREE;
                    break;

                case kAtomPropertyNamekeySinfo:
                    type = AtomPropertyType.AtomPropertyTypeSINFO;
                    break;

                case kAtomPropertyNameKeySatt:
                    type = AtomPropertyType.AtomPropertyTypeSATT;
                    break;

                case kAtomPropertyNameKeyThum:
                    type = AtomPropertyType.AtomPropertyTypeTHUM;
                    break;
            }

            return type;
        }

        /// <summary>
        /// Reads the sifo payload at fixed offsets counted from the end of the atom header. Each
        /// field is big-endian, so its bytes go into the buffer reversed before BitConverter reads
        /// it on a little-endian machine: bytes 07 80 at offsets 8 and 9 give a width of 1920. A
        /// payload shorter than 60 bytes throws, and ReadAtom turns that into a null result.
        /// </summary>
        private bool parseSINFO(byte[] data, ref AtomInfo info)
        {
            byte[] byteBuf2 = new byte[2];
            byte[] byteBuf4 = new byte[4];

            byteBuf2[1] = data[8];
            byteBuf2[0] = data[9];
            ushort width = BitConverter.ToUInt16(byteBuf2,0);

            byteBuf2[1] = data[10];
            byteBuf2[0] = data[11];
            ushort height = BitConverter.ToUInt16(byteBuf2,0);

            info.Size = new Size(width, height);

            byteBuf2[1] = data[37];
            byteBuf2[0] = data[38];
            info.FileBreakPreviousNumber = BitConverter.ToUInt16(byteBuf2,0);

            byteBuf4[3] = data[41];
            byteBuf4[2] = data[42];
            byteBuf4[1] = data[43];
            byteBuf4[0] = data[44];
            info.LastVideoChunkSize = BitConverter.ToUInt32(byteBuf4,0);

            byteBuf4[3] = data[45];
            byteBuf4[2] = data[46];
            byteBuf4[1] = data[47];
            byteBuf4[0] = data[48];
            info.FirstVideoSampleSize = BitConverter.ToUInt32(byteBuf4,0);

            byteBuf4[3] = data[52];
            byteBuf4[2] = data[53];
            byteBuf4[1] = data[54];
            byteBuf4[0] = data[55];
            info.FileBreakContinuousVideoSamples = BitConverter.ToUInt32(byteBuf4,0);

            byteBuf4[3] = data[56];
            byteBuf4[2] = data[57];
            byteBuf4[1] = data[58];
            byteBuf4[0] = data[59];
            info.FileBreakContinuousAudioSamples = BitConverter.ToUInt32(byteBuf4,0);

            return true;
        }

        /// <summary>
        /// Bytes 12 to 19 hold the combined width and height and this file's X and Y position, each
        /// a big-endian 16-bit value; the payload must be at least 20 bytes. A position of 0,0 is
        /// what parseFreeAtom treats as the first file.
        /// </summary>
        private bool parseSATT(byte[] data, ref AtomInfo info)
        {
            byte[] byteBuf2 = new byte[2];

            // 8 は Overlap
            if (data[8] != 0)
            {
                info.Overlap = true;
            }
            else
            {
                info.Overlap = false;
            }

            // 11はマルチ・サーフェイス情報
            if (data[11] != 0)
            {
                info.IsMultipleScreen = true;
            }
            else
            {
                info.IsMultipleScreen = false;
            }
            // マルチ・サーフェイス情報
            byteBuf2[1] = data[12];
            byteBuf2[0] = data[13];
            ushort width = BitConverter.ToUInt16(byteBuf2, 0);

            byteBuf2[1] = data[14];
            byteBuf2[0] = data[15];
            ushort height = BitConverter.ToUInt16(byteBuf2, 0);
            info.CombinedSize = new Size(width, height);

            byteBuf2[1] = data[16];
            byteBuf2[0] = data[17];
            ushort positionX = BitConverter.ToUInt16(byteBuf2, 0);

            byteBuf2[1] = data[18];
            byteBuf2[0] = data[19];
            ushort positionY = BitConverter.ToUInt16(byteBuf2, 0);

            info.Position = new Point(positionX, positionY);
            return true;
        }

        /// <summary>
        /// Skips the first four payload bytes and decodes the rest as an encoded image through
        /// ImageConverter; a decoding error leaves ThumbnailImage unset but still returns true. A
        /// payload of four bytes or fewer gives false.
        /// </summary>
        private bool parseThum(byte[] data, ref AtomInfo info)
        {
            if (data.Length > 4)
            {
                int thumbnailDataLength = data.Length - 4;
                byte[] imageData = new byte[thumbnailDataLength];
                for (int i = 0; i < thumbnailDataLength; i++)
                {
                    imageData[i] = data[i + 4];
                }

                ImageConverter imageConverter = new ImageConverter();
                try
                {
                    info.ThumbnailImage = ((Image)imageConverter.ConvertFrom(imageData));
                }
                catch(System.Exception)
                {
                }
                return true;
            }
            return false;
        }

        private bool checkParseFlag()
        {
            if (_parsedSatt && _parsedSinfo && _parsedThum)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads one atom header from the current position and returns its key and payload length,
        /// leaving the stream at the payload start. A size of 1 means a 64-bit size follows and the
        /// header is 16 bytes; otherwise it is 8, so a size of 24 gives a 16-byte payload. The
        /// reader is not disposed, since disposing a BinaryReader closes the stream the caller
        /// keeps using.
        /// </summary>
        private bool getAtomType(FileStream handle, out AtomPropertyType type, out ulong length)
        {
            length = 0;
            type = AtomPropertyType.AtomPropertyTypeUnknown;

            BinaryReader reader = new BinaryReader(handle);
            // 1. 4byteでアトムサイズを取得(ビッグ・エンディアン)
            byte[] byteBuf = reader.ReadBytes(4);
            ulong atomSize = getAtomSize(byteBuf, 4);
            // 2. 4byteでアトムキーを取得
            byte[] atomKeyNameBytes = reader.ReadBytes(4);
            ulong dataSize = 0;
            if (atomSize == 0)
            {
                // インデックスフッターはアトムサイズ・アトムの種別から始まる
                return false;
            }
            if (atomSize == 1)
            {
                // 3. 8byteのアトムサイズをビッグ・エンディアンで取得
                byteBuf = reader.ReadBytes(8);
                atomSize = getAtomSize(byteBuf, 8);
                //header size = 16
                dataSize = atomSize - 16;
            }
            else
            {
                //header size =8bytes
                dataSize = atomSize - 8;
            }
            type = getAtomPropertyType(atomKeyNameBytes);
            length = dataSize;
            return true;
        }

        /// <summary>
        /// A size-0 atom is the last atom and runs to the end of the file, so it is treated as
        /// non-free and the stream is moved to the end.
        /// </summary>
        private bool isFreeAtom(FileStream handle, out ulong length)
        {
            AtomPropertyType type;
            if (!getAtomType(handle, out type, out length))
            {
                handle.Position = handle.Length;
            }

            if (type == AtomPropertyType.AtomPropertyTypeFREE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the child atoms of one free atom; fileSize here is the stream position where that
        /// free atom's payload ends, not the file size. Returns false when a child header has size
        /// 0.
        /// </summary>
        private bool parseFreeAtom(FileStream handle, ulong fileSize, ref AtomInfo info)
        {
            while (handle.Position < (long)fileSize)
            {
                AtomPropertyType type;
                ulong length;
                if (!getAtomType(handle, out type, out length))
                {
                    return false;
                }
                BinaryReader reader = new BinaryReader(handle);
                switch (type)
                {
                    case AtomPropertyType.AtomPropertyTypeSINFO:
                        {
                            byte[] sinfoBytes = reader.ReadBytes((int)length);
                            parseSINFO(sinfoBytes, ref info);
                            _parsedSinfo = true;
                        }
                        break;

                    case AtomPropertyType.AtomPropertyTypeSATT:
                        {
                            byte[] sattBytes = reader.ReadBytes((int)length);
                            parseSATT(sattBytes, ref info);
                            _parsedSatt = true;
                        }
                        break;

                    case AtomPropertyType.AtomPropertyTypeTHUM:
                        //２画面以上の場合は、最初のファイルに付与されていサムネイルをすべてのチャンクに
                        //使用するものとする（2014.0916）
                        if (info.Position.X == 0 && info.Position.Y == 0)
                        {
                            byte[] thumBytes = reader.ReadBytes((int)length);
                            parseThum(thumBytes, ref info);
                        }
                        else
                        {
                            // 最初のファイル以外はサムネイルを読み飛ばす
                            handle.Position += (long)length;
                        }
                        // The thumbnail counts as handled even when it was skipped, so files other
                        // than the first can still finish the scan.
                        _parsedThum = true;
                        break;

                    default:
                        {
                            // 不要なアトムはスキップ
                            handle.Position += (long)length;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Walks top-level atoms up to fileSize, descending into each free atom, and resets the
        /// three flags first so the builder can be read again. It succeeds once sifo, satt and thum
        /// have all been seen, or when a free atom's children end in a size-0 header after satt was
        /// parsed; otherwise atomInfo becomes null.
        /// </summary>
        private bool parseAtom(FileStream handle, ulong fileSize, out AtomInfo atomInfo)
        {
            bool found = false;
            atomInfo = new AtomInfo();
            _parsedSinfo = false;
            _parsedSatt = false;
            _parsedThum = false;
            while (handle.Position < (long)fileSize)
            {
                ulong length;
                if (isFreeAtom(handle, out length))
                {
                    long position = handle.Position;
                    // position becomes the end of this free atom's payload, the bound for its
                    // children.
                    position += (long)length;
                    if (!parseFreeAtom(handle, (ulong)position, ref atomInfo))
                    {
                        if (_parsedSatt == true)
                        {
                            found = true;
                            break;
                        }
                        else
                        {
                            found = false;
                            break;
                        }
                    }
                }
                else
                {
                    // A non-free atom is skipped by its payload length. A size-0 atom has
                    // already moved the position to the end of the file.
                    handle.Position += (long)length;
                }
                if (checkParseFlag())
                {
                    found = true;
                    break;
                }
            }
            if (found)
            {
                return true;
            }
            atomInfo = null;
            return false;
        }

        public AtomInfoBuilder(string filePath)
        {
            _filePath = filePath;
        }

        /// <summary>
        /// Returns the parsed AtomInfo, or null when the path is null or missing, the needed atoms
        /// are not found, or any read or parse step throws. The do-while(false) block lets each
        /// check leave with break.
        /// </summary>
        public AtomInfo ReadAtom()
        {
            AtomInfo info = null;
            do
            {
                try
                {
                    if ((_filePath == null) || (File.Exists(_filePath) == false))
                    {
                        break;
                    }
                    FileInfo fileInfo = new FileInfo(_filePath);
                    if (fileInfo == null)
                    {
                        break;
                    }
                    using (FileStream handle = File.OpenRead(_filePath))
                    {
                        if (handle == null)
                        {
                            break;
                        }
                        parseAtom(handle, (ulong)fileInfo.Length, out info);
                    }
                }
                catch (System.Exception)
                {
                    // 途中まで読んだアトム情報は返さない
                    info = null;
                }
            } while (false);
            return info;
        }
    }
}
