/*
 * Builds and parses a signature message package: a 64-character header of four space-padded
 * 16-character fields (version, text byte length, error byte length, file byte length), followed
 * by the text, error and file bytes. The setters and MsgFileLoad fill FMsgText, FError and
 * FMsgFile. MsgVariant() serializes them through MsgToStream into FStream, and MsgVariant(Byte[])
 * reverses this through StreamToMsg. The text holds lines of the form Name=value\r\n; SetMsgByName
 * Base64-encodes each value, and the GetField and GetMsgByName readers decode it. Other helpers
 * record chunked-upload progress in a .fp file, merge or append chunks, and strip a 16-byte header
 * from document data.
 */
using System;
using System.IO;

namespace ZenmeVio
{
	/// <summary>
    /// 签章服务器端控件 2000
	/// 这个类包含服务器端所需要的方法和属性来实现 签章数据包 生成、解析、装载文件等方法
	/// </summary>
    public class iMsgServer2000
	{
        /// <summary>
		/// 私有变量
		/// 以二进制的方式来存储 签章数据包
		/// </summary>
        private Byte[] FStream;

        /// <summary>
        /// 私有变量
        /// 存储 签章数据包 中的的文件数据
        /// </summary>
        private Byte[] FMsgFile;

        /// <summary>
        /// 获取控件的版本号
        /// 注意：此版本号于协议的版本号相同
        /// </summary>
        private String VERSION = "ZENMEVIO V3.0";

        /// <summary>
        /// 移位后的 BASE64编码 字符序列
        /// </summary>
        private String TableBase60 = "MNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/=ABCDEFGHIJKL";

        /// <summary>
        /// 标准BASE64编码 字符序列
        /// </summary>
        private String TableBase64 = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/=";

        /// <summary>
		/// 私有变量
		/// 存储 签章数据包 中的 TEXT 字串
		/// </summary>
		private String FMsgText = "";

		/// <summary>
		/// 私有变量
		/// 存储 签章数据包 中的 Error 字串
		/// </summary>
		private String FError = "";

        /// <summary>
        /// 私有变量
        /// 存储 签章数据包 中的 Version 字符串
        /// </summary>
        private String FVersion = "";

        /// <summary>
        /// 私有变量
        /// 存储 签章数据包 中的 文件数据的长度
        /// </summary>
        private Int32 FFileSize = 0;

        /// <summary>
        /// iMsgServer 类的构造函数
        /// 进行相关的初始化工作
        /// </summary>
        public iMsgServer2000()
		{
			FMsgText = "";
			FError = "";
			// Outgoing packages carry this version in the first header field; StreamToMsg later
			// replaces it with the version read from a received package.
			FVersion = VERSION;
        }

        /// <summary>
        /// 这是一个内部使用的方法 不属于服务器端的方法
        /// 主要的作用是 将 字符串 的大小强制设定为16字节大小
        /// 目的是为了 生成正确的 签章数据包
        /// </summary>
        /// <param name="vString">输入的 字符串</param>
        /// <returns>格式化为 16Byte 字节大小的 字符串</returns>
        private String FormatHead(String vString)
        {
            // 如果 字符串 的长度 大于16Byte 就截取前16个字符
            if (vString.Length > 16)
                return vString.Substring(0, 16);

            // 如果 字符串 的长度 小于16Byte 用空格来填充至16字节
            for (Int32 Index = vString.Length + 1; Index < 17; Index++)
                vString = vString + " ";

            // The loop appends 16 - Length spaces, so "100" gets 13 spaces and an empty string
            // becomes 16 spaces, keeping every header field at a fixed width.
            return vString;
        }

        /// <summary>
        /// IN：字符串
        /// 返回：Byte[]
        /// 使用 系统默认编码 进行数据转换 ，将字符串转换成 Byte[] 类型数据
        /// </summary>
        /// <param name="vString">string</param>
        /// <returns>Byte[]</returns>
        private Byte[] StringToByte(String vString)
        {
            // Encoding.Default depends on the platform, and byte lengths can exceed character
            // counts for non-ASCII text; sender and receiver need the same default encoding for
            // text to round-trip.
            return System.Text.Encoding.Default.GetBytes(vString);
        }

        /// <summary>
        /// IN：Byte[]
        /// 返回：字符串
        /// 使用 系统默认编码 进行数据转换 ，将Byte[]类型数据转换成 string
        /// </summary>
        /// <param name="vByte">Byte[]</param>
        /// <returns>string</returns>
        private String ByteToString(Byte[] vByte)
        {
            // Must use the same encoding as StringToByte, since the header lengths and the Base64
            // bytes are produced through it.
            return System.Text.Encoding.Default.GetString(vByte);
        }

        /// <summary>
        /// 将 签章数据包（MsgText，MsgFile） 生成 签章流（Stream）数据
        /// 以此来方便在网络间传输
        /// </summary>
        /// <returns>是否成功生成（成功：true，失败：false）</returns>
        private Boolean MsgToStream()
        {
            // The header is four 16-character fields: version, text byte length, error byte length
            // and file byte length.
            Int32 FHeadSize = 16 * 4;

            String TempSysText = "";

            Int32 TempWH = 0;
            Int32 TempWE = 0;
            Int32 TempFS = 0;
            Int32 TempIndex = 0;

            try
            {
                TempIndex = 0;

                // Lengths are measured in encoded bytes, not characters, because StreamToMsg reads
                // exactly this many bytes back.
                TempWH = StringToByte(FMsgText).Length;
                TempWE = StringToByte(FError).Length;
                // FFileSize, not FMsgFile.Length, decides how many file bytes go out, so it must
                // not exceed the array's length or the write below throws and the method returns
                // false.
                TempFS = FFileSize;

                // Capacity is the exact package size; for example, 8 text bytes, no error and a
                // 100-byte file give 64 + 8 + 0 + 100 = 172 bytes.
                MemoryStream TempMStream = new MemoryStream(
                    FHeadSize + TempWH + TempWE + TempFS
                    );


                // For that example the header holds the version padded to 16 characters, then "8",
                // "0" and "100", each padded with spaces to 16 characters.
                TempSysText = FormatHead(FVersion) + FormatHead(TempWH.ToString()) +
                    FormatHead(TempWE.ToString()) + FormatHead(TempFS.ToString());

                // Exactly 64 bytes are written, which matches the header only while each of its
                // characters encodes to one byte.
                TempMStream.Write(StringToByte(TempSysText), 0, FHeadSize);
                TempIndex = TempIndex + FHeadSize;

                // Zero-length sections are skipped, so an empty error string adds nothing between
                // the text and the file data.
                if (TempWH > 0)
                    TempMStream.Write(StringToByte(FMsgText), 0, TempWH);
                TempIndex = TempIndex + TempWH;

                if (TempWE > 0)
                    TempMStream.Write(StringToByte(FError), 0, TempWE);
                TempIndex = TempIndex + TempWE;

                // A cleared file (MsgFileClear) has size 0 and null data, and this check keeps the
                // null array from being passed to Write.
                if (TempFS > 0)
                    TempMStream.Write(FMsgFile, 0, TempFS);
                TempIndex = TempIndex + TempFS;

                // MemoryStream.ToArray still returns the contents after Close, so closing first
                // does not lose the data.
                TempMStream.Close();

                // FStream now holds the package that MsgVariant() returns and SavePackage writes.
                FStream = TempMStream.ToArray();

                return true;

            }
            catch (Exception Ex)
            {
                // The exception text is appended rather than assigned, so earlier messages stay in
                // FError.
                FError += Ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 导出 签章流（Stream）数据
        /// 以此来方便在网络间传输
        /// </summary>
        /// <returns>返回签章流数据的 Byte[]数组</returns>
        public Byte[] MsgVariant()
        {
            // The result of MsgToStream is not checked. On failure FStream keeps whatever it held
            // before (null on a fresh instance), and the reason is available from MsgError.
            MsgToStream();
            return FStream;
        }

        /// <summary>
        /// 将 签章流（Stream）数据包 装载 至内存中
        /// 以便获取具体的数据值 
        /// 此方法不给客户端使用
        /// </summary>
        /// <returns>是否成功加载（成功：true，失败：false）</returns>
        private Boolean StreamToMsg()
        {
            String TempSysText = "";
            Byte[] TempBytes;

            Int32 FHeadSize = 16 * 4;

            Int32 TempWH = 0;
            Int32 TempWE = 0;
            Int32 TempFS = 0;
            Int32 TempIndex = 0;

            try
            {
                // Wraps the received bytes; a null FStream makes the MemoryStream constructor
                // throw, and the catch below records it.
                MemoryStream TempMStream = new MemoryStream(FStream);

                TempIndex = 0;

                TempBytes = new Byte[FHeadSize];
                TempMStream.Read(TempBytes, 0, FHeadSize);
                // The header is decoded with the same encoding the sender used, then split at
                // character offsets 0, 16, 32 and 48.
                TempSysText = ByteToString(TempBytes);
                // The version keeps its padding spaces, so it equals VERSION only after trimming.
                FVersion = TempSysText.Substring(0, 16);
                // Trim removes the padding added by FormatHead; a non-numeric field makes
                // int.Parse throw, and the load returns false.
                TempWH = int.Parse(TempSysText.Substring(16, 16).Trim());
                TempWE = int.Parse(TempSysText.Substring(32, 16).Trim());
                TempFS = int.Parse(TempSysText.Substring(48, 16).Trim());

                // FFileSize is set before the bounds check, so it already holds the header value
                // even if the file section turns out to be too short.
                FFileSize = TempFS;

                TempIndex = TempIndex + FHeadSize;

                // When a section length is zero the matching field is left untouched and keeps its
                // previous value.
                if (TempWH > 0)
                {
                    // Rejects a length that runs past the end of the data instead of reading a
                    // short buffer; a text length of 500 with only 100 bytes left throws here.
                    if (TempWH > TempMStream.Length - TempMStream.Position)
                        throw new InvalidDataException("MsgText size exceeds package length.");
                    TempBytes = new Byte[TempWH];
                    TempMStream.Read(TempBytes, 0, TempWH);
                    FMsgText = ByteToString(TempBytes);
                }
                TempIndex = TempIndex + TempWH;

                if (TempWE > 0)
                {
                    if (TempWE > TempMStream.Length - TempMStream.Position)
                        throw new InvalidDataException("Error size exceeds package length.");
                    TempBytes = new Byte[TempWE];
                    TempMStream.Read(TempBytes, 0, TempWE);
                    // This replaces any locally recorded error text with the error section carried
                    // in the package.
                    FError = ByteToString(TempBytes);
                }
                TempIndex = TempIndex + TempWE;

                if (TempFS > 0)
                {
                    if (TempFS > TempMStream.Length - TempMStream.Position)
                        throw new InvalidDataException("File size exceeds package length.");
                    FMsgFile = new Byte[TempFS];
                    TempMStream.Read(FMsgFile, 0, TempFS);
                }

                return true;
            }
            catch (Exception Ex)
            {
                FError += Ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 装载 签章流（Stream）数据包：
        /// 以便通过 属性 获取具体的数据值 
        /// 因此本方法属于服务器类提供的方法
        /// 这是一个重载的方法，主要的作用是：
        /// 客户端调用此方法：主要是为了不用 设定 MsgStream 属性就可以装载数据
        /// 而且不存在 属性 设定就自动装载的问题出现
        /// </summary>
        /// <param name="mStream">传入的流数据</param>
        public void MsgVariant(Byte[] mStream)
        {
            // The package is stored even when it is not parsed, so SavePackage can still write it.
            FStream = mStream;

            // Parsing only happens while no error is recorded, so after a failure the caller must
            // call MsgErrorClear before loading another package. The boolean from StreamToMsg is
            // dropped, so success has to be judged from MsgError.
            if (FError == "")
                StreamToMsg();
        }

        /// <summary>
        /// 将 签章流（Stream）数据包 保存至文件中
        /// 可以以此来直接将数据包存盘 注意：存盘的数据不是 数据包里面的的 文件数据
        /// 此方法可以侧面的看到 流数据 到底是个什么样的格式
        /// </summary>
        /// <param name="FileName">要保存的文件名</param>
        /// <returns>是否成功存盘（成功：true，失败：false）</returns>
        public Boolean SavePackage(String FileName)
        {
            try
            {
                FileStream TempFStream = new FileStream(FileName, FileMode.Create);
                // Writes the whole serialized package, header included, as last produced by
                // MsgVariant() or received by MsgVariant(Byte[]).
                TempFStream.Write(FStream, 0, FStream.Length);
                TempFStream.Close();
                return true;
            }
            catch (Exception Ex)
            {
                FError += Ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 将 签章数据包 中的 MsgFile 数据保存至文件中
        /// 这个主要的作用是：将 数据包 中的 文件 数据 存盘
        /// </summary>
        /// <param name="FileName">要保存的文件名</param>
        /// <returns>是否成功存盘（成功：true，失败：false）</returns>
        public Boolean MsgFileSave(String FileName)
        {
            try
            {
                FileStream TempFStream = new FileStream(FileName, FileMode.Create);
                // Writes FFileSize bytes; if MsgFileSize(Int32) set a size above the array's
                // length, Write throws and false is returned.
                TempFStream.Write(FMsgFile, 0, FFileSize);
                TempFStream.Close();
                return true;
            }
            catch (Exception Ex)
            {
                FError += Ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 装载文件至 数据包 中的 MsgFile 文件数据中
        /// </summary>
        /// <param name="FileName">要装载的文件名</param>
        /// <returns>是否成功装载（成功：true，失败：false）</returns>
        public Boolean MsgFileLoad(String FileName)
        {
            try
            {
                FileStream TempFStream = new FileStream(FileName, FileMode.Open);
                // The cast limits the file to Int32.MaxValue bytes; FFileSize and FMsgFile are
                // replaced together so they stay consistent.
                FFileSize = (int)TempFStream.Length;
                FMsgFile = new Byte[FFileSize];
                TempFStream.Read(FMsgFile, 0, FFileSize);
                TempFStream.Close();

                return true;
            }
            catch (Exception Ex)
            {
                FError += Ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 获取控件返回的 MsgText 值
        /// </summary>
        /// <returns>MsgText 的 string 值</returns>
        public String MsgTextBody()
        {
            return FMsgText;
        }

        /// <summary>
        /// 返回 签章数据包 中的 MsgFile 数据
        /// </summary>
        /// <returns>MsgFile 的 Byte[] 值</returns>
        public Byte[] MsgFileBody()
        {
            return FMsgFile;
        }

        /// <summary>
        /// 返回 签章数据包 中的 出错信息 描述
        /// </summary>
        /// <returns>出错信息</returns>
        public String MsgError()
        {
            return FError;
        }

        /// <summary>
        /// 返回 签章数据包 中的 版本标识 字符串
        /// </summary>
        /// <returns>版本标识 字符串</returns>
        public String MsgVersion()
        {
            return FVersion;
        }

        /// <summary>
        /// 设置 签章数据包 中的 MsgText 文本
        /// </summary>
        /// <param name="Value">MsgText 文本的值</param>
        public void MsgTextBody(String Value)
        {
            FMsgText = Value;
        }

        /// <summary>
        /// 设置 签章数据包 中的 MsgFile 数据
        /// </summary>
        /// <param name="Value">MsgFile 数据的值</param>
        public void MsgFileBody(Byte[] Value)
        {
            FMsgFile = Value;
            // Keeps FFileSize in step with the new array; a null Value throws here because Length
            // is read from it.
            FFileSize = FMsgFile.Length;
        }

        /// <summary>
        /// 设置 签章数据包 中的 Error 信息
        /// </summary>
        /// <param name="Value">Error 信息的值</param>
        public void MsgError(String Value)
        {
            FError = Value;
        }

        /// <summary>
        /// 返回文件的长度
        /// </summary>
        /// <returns>文件长度</returns>
        public Int32 MsgFileSize()
        {
            return FFileSize;
        }

        /// <summary>
        /// 设置文件长度
        /// </summary>
        /// <param name="value">文件长度的值</param>
        public void MsgFileSize(Int32 value)
        {
            // Only the size changes. MsgToStream, MsgFileSave and SaveFromStream all use this
            // count with whatever FMsgFile currently holds.
            FFileSize = value;
        }

        /// <summary>
        /// 清空 签章数据包 中的文件数据
        /// 执行此方法此此将文件长度（MsgFileSize）设置为 0
        /// </summary>
        public void MsgFileClear()
        {
            // MsgToStream skips the file section when the size is 0, so the null array set next is
            // never written.
            FFileSize = 0;
            FMsgFile = null;
        }

        /// <summary>
        /// 清空 签章数据包 中的 MsgText 文本
        /// </summary>
        public void MsgTextClear()
        {
            FMsgText = "";
        }

        /// <summary>
        /// 清空 签章数据包 中的 错误信息
        /// </summary>
        public void MsgErrorClear()
        {
            // Needed before MsgVariant(Byte[]) whenever an earlier error was recorded, since that
            // method only parses while FError is empty.
            FError = "";
        }

        /// <summary>
        /// 将 签章数据包 中的 MSGTEXT 基本64 解码
        /// 并返回解码后的字符串
        /// </summary>
        /// <param name="Value">需要解码的值</param>
        /// <returns>解码后的字符串</returns>
        public String DecodeBase64(String Value)
        {
            MemoryStream TempStream = new MemoryStream();
            Int32 OldPos;
            Int32 InPos;
            Int32 NewPos;

            Byte[] InBytes;
            Byte[] OldChars = new Byte[4];

            try
            {
                InPos = 0;
                InBytes = StringToByte(Value);

                while (InPos < InBytes.Length)
                {
                    // Reads one group of four symbols; positions past the end count as 64, the
                    // index of '=', so short input is treated as padded.
                    for (OldPos = 0; OldPos <= 3; OldPos++)
                    {
                        if (InPos >= InBytes.Length)
                            OldChars[OldPos] = 64;
                        else
                        {
                            // Characters missing from the table become 65, which differs from the
                            // padding value 64 and still contributes data bits.
                            NewPos = TableBase64.IndexOf((char)InBytes[InPos]);
                            if (NewPos < 0)
                                NewPos = 65;
                            OldChars[OldPos] = (Byte)NewPos;
                        }
                        InPos++;
                    }
                    // For example, "QQ==" gives indexes 16, 16, 64, 64, so the first byte is (16
                    // << 2) + (16 >> 4) = 65, and the padding stops output there, returning "A".
                    TempStream.WriteByte((Byte)(((OldChars[0] & 63) << 2) + ((OldChars[1] & 48) >> 4)));
                    // Padding in the third slot means the group held one byte, padding only in the
                    // fourth means two, and otherwise three bytes are written.
                    if (OldChars[2] != 64)
                    {
                        TempStream.WriteByte((Byte)(((OldChars[1] & 15) << 4) + ((OldChars[2] & 60) >> 2)));
                        if (OldChars[3] != 64)
                        {
                            TempStream.WriteByte((Byte)(((OldChars[2] & 3) << 6) + (OldChars[3] & 63)));
                        }
                    }
                }

            }
            catch (Exception Ex)
            {
                // On failure the bytes decoded so far are still returned below.
                FError += Ex.ToString();
            }

            // Decoded bytes are turned back into text with the default encoding; for binary
            // content, DecodeBase64ToFile keeps the raw bytes instead.
            return ByteToString(TempStream.ToArray());
        }

        /// <summary>
        /// 将 签章数据包 中的 MSGTEXT 进行基本64 编码
        /// 并返回编码后的字符串
        /// </summary>
        /// <param name="Value">需要编码的值</param>
        /// <returns>编码后的字符串</returns>
        public String EncodeBase64(String Value)
        {
            MemoryStream TempStream = new MemoryStream();
            Int32 OldPos;
            Int32 InPos;
            Byte oValue;

            Byte[] InBytes;
            Byte[] OldChars = new Byte[4];

            try
            {
                InPos = 0;
                InBytes = StringToByte(Value);
                while (InPos < InBytes.Length)
                {
                    // Each pass consumes up to three input bytes and emits four table characters.
                    oValue = InBytes[InPos];
                    InPos++;
                    // For example, "A" (65) gives (65 & 252) >> 2 = 16 and (65 & 3) << 4 = 16;
                    // with no more input the last two slots become 64, so the output is "QQ==".
                    OldChars[0] = (Byte)((oValue & 252) >> 2);
                    OldChars[1] = (Byte)((oValue & 3) << 4);
                    if (InPos < InBytes.Length)
                    {
                        oValue = InBytes[InPos];
                        InPos++;
                        // The second byte's high nibble completes the second symbol, and its low
                        // nibble starts the third.
                        OldChars[1] = (Byte)(OldChars[1] + (Byte)((oValue & 240) >> 4));
                        OldChars[2] = (Byte)((oValue & 15) << 2);
                        if (InPos < InBytes.Length)
                        {
                            oValue = InBytes[InPos];
                            InPos++;
                            OldChars[2] = (Byte)(OldChars[2] + ((oValue & 192) >> 6));
                            OldChars[3] = (Byte)(oValue & 63);
                        }
                        else
                        {
                            // Two input bytes in this group, so the fourth symbol becomes a single
                            // '=' pad.
                            OldChars[3] = (Byte)64;
                        }
                    }
                    else
                    {
                        // One input byte in this group, so the last two symbols become '=' pads.
                        OldChars[2] = (Byte)64;
                        OldChars[3] = (Byte)64;
                    }

                    for (OldPos = 0; OldPos <= 3; OldPos++)
                        TempStream.WriteByte((Byte)TableBase64[OldChars[OldPos]]);
                }
            }
            catch (Exception Ex)
            {
                FError += Ex.ToString();
            }
            // Output is four characters per group of up to three bytes, so 5 input bytes give 8
            // characters.
            return ByteToString(TempStream.ToArray());
        }


        //include class functions
        /// <summary>
        /// 返回全面文本中的 字段数，当前版本
        /// 目前可以使用 字段数 来当做判断文本中的字段个数
        /// </summary>
        /// <returns>文本中的字段个数</returns>
        public Int32 GetFieldCount()
        {
            Int32 Index = 0;
            Int32 Count = 0;

            // The search starts at offset 1, so a line break at position 0 is not counted; each
            // later "\r\n" counts as one field, and "A=QQ==\r\nB=Qg==\r\n" gives 2.
            Index = FMsgText.IndexOf("\r\n", Index + 1);

            while (Index != -1)
            {
                Count++;
                Index = FMsgText.IndexOf("\r\n", Index + 1);
            }

            return Count;
        }

        /// <summary>
        /// 按照字段编号获取字段的名称
        /// </summary>
        /// <param name="Index">字段的编号</param>
        /// <returns>字段名</returns>
        public String GetFieldName(Int32 Index)
        {
            Int32 KPos = 0;
            Int32 KCnt = 0;
            Int32 vPos1 = 0;
            Int32 vPos2 = 0;
            String Name_Value = "";
            String FName_Value = "";
            String Result = "";

            // Advances to the Index-th line break, so Index is zero-based: 0 keeps KPos at 0 and
            // selects the first line. With too few breaks KPos becomes -1, and the result stays
            // empty.
            while ((KPos != -1) & (KCnt < Index))
            {
                KPos = FMsgText.IndexOf("\r\n", KPos + 1);
                if (KPos != -1)
                    KCnt++;
            }

            vPos1 = KPos;

            vPos2 = FMsgText.IndexOf("\r\n", vPos1 + 1);

            if ((vPos1 != -1) & (vPos2 != -1))
            {
                // At position 0 there is no preceding "\r\n" to skip; otherwise the two break
                // characters are stepped over.
                if (vPos1 == 0)
                    Name_Value = FMsgText.Substring(vPos1, vPos2 - vPos1);
                else
                    Name_Value = FMsgText.Substring(vPos1 + 2, vPos2 - (vPos1 + 2));

                // The name is the part before the first '='; for "A=QQ==\r\nB=Qg==\r\n", index 1
                // gives "B", and a line without '=' gives an empty string.
                vPos2 = Name_Value.IndexOf("=", 0);
                if (vPos2 != -1)
                {
                    FName_Value = Name_Value.Substring(0, vPos2);
                    Result = FName_Value;
                }
            }

            return Result;
        }

        /// <summary>
        /// 按照字段编号获取字段的值
        /// </summary>
        /// <param name="Index">字段的编号</param>
        /// <returns>字段的值</returns>
        public String GetFieldValue(Int32 Index)
        {
            Int32 KPos = 0;
            Int32 KCnt = 0;
            Int32 vPos1 = 0;
            Int32 vPos2 = 0;
            String Name_Value = "";
            String FField_Value = "";
            String Result = "";

            while ((KPos != -1) & (KCnt < Index))
            {
                // Same zero-based line search as GetFieldName.
                KPos = FMsgText.IndexOf("\r\n", KPos + 1);
                if (KPos != -1)
                    KCnt++;
            }

            vPos1 = KPos;
            vPos2 = FMsgText.IndexOf("\r\n", vPos1 + 1);

            if ((vPos1 != -1) & (vPos2 != -1))
            {
                if (vPos1 == 0)
                    Name_Value = FMsgText.Substring(vPos1, vPos2 - vPos1);
                else
                    Name_Value = FMsgText.Substring(vPos1 + 2, vPos2 - (vPos1 + 2));

                vPos2 = Name_Value.IndexOf("=", 0);

                if (vPos2 != -1)
                {
                    // The value after the first '=' is Base64 text and is decoded, so "B=Qg=="
                    // yields "B" (indexes 16 and 32 give 64 + 2 = 66).
                    FField_Value = Name_Value.Substring(vPos2 + 1, Name_Value.Length - (vPos2 + 1));
                    Result = DecodeBase64(FField_Value);
                }
            }

            return Result;
        }

        /// <summary>
        /// 返回当前的文本
        /// </summary>
        /// <returns>当前的文本</returns>
        public String GetFieldText()
        {
            // Returns the raw text with values still Base64-encoded, unlike GetFieldValue and
            // GetMsgByName.
            return FMsgText;
        }

        /// <summary>
        /// 按照字段名来获取字段的值
        /// </summary>
        /// <param name="FieldName">字段名</param>
        /// <returns>字段值</returns>
        public String GetMsgByName(String FieldName)
        {
            Int32 vPos1 = 0;
            Int32 vPos2 = 0;
            String Result = "";
            String strText;

            String FName = FieldName + "=";
            // This matches "Name=" only at the start of a line, so not inside a longer name. A field
            // with no trailing "\r\n" returns an empty string.
            vPos1 = ("\r\n" + FMsgText).IndexOf("\r\n" + FName);

            if (vPos1 != -1)
            {
                // vPos1 is the name's start in FMsgText itself, because the prepended "\r\n"
                // shifts the match by exactly its own length.
                vPos2 = FMsgText.IndexOf("\r\n", vPos1 + 1);
                // Skips past "Name=" to the value; in "A=QQ==\r\n", looking up A takes "QQ==" and
                // decodes it to "A".
                vPos1 = vPos1 + FName.Length;

                if (vPos2 != -1)
                {
                    strText = FMsgText.Substring(vPos1, vPos2 - vPos1);
                    Result = DecodeBase64(strText);

                    return Result;
                }
                else
                    return Result;
            }
            else
                return Result;
        }

        /// <summary>
        /// 按照字段名来对字段赋值
        /// </summary>
        /// <param name="FieldName">字段名</param>
        /// <param name="FieldValue">字段值</param>
        public void SetMsgByName(String FieldName, String FieldValue)
        {
            String strText = "";
            String strText1 = "";
            String strText2 = "";
            Int32 vPos1 = 0;
            Int32 vPos2 = 0;
            Boolean bExit = false;

            // The name is trimmed but the value is not. The Base64-encoded value contains no line
            // breaks, so it cannot split its line, and the first '=' on the line still separates
            // name from value.
            String FieldName1 = FieldName.Trim() + "=";
            String EncodeValue = EncodeBase64(FieldValue);

            strText = FieldName1 + EncodeValue + "\r\n";
            // Same start-of-line match as GetMsgByName, giving the name's offset in FMsgText.
            vPos1 = ("\r\n" + FMsgText).IndexOf("\r\n" + FieldName1);

            if (vPos1 != -1)
            {
                vPos2 = FMsgText.IndexOf("\r\n", vPos1 + 1);
                if (vPos2 != -1)
                {
                    // Replaces the old line in place, including its "\r\n", so the field keeps its
                    // position; setting B to "x" in "A=QQ==\r\nB=Qg==\r\n" gives
                    // "A=QQ==\r\nB=eA==\r\n".
                    strText1 = FMsgText.Substring(0, vPos1);
                    strText2 = FMsgText.Substring(vPos2 + 2);
                    bExit = true;
                }
            }

            if (bExit == true)
                FMsgText = strText1 + strText + strText2;
            else
                FMsgText = FMsgText + strText;
        }

        /// <summary>
        /// 按照目录来创建目录
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <returns>是否成功创建目录（成功：true，失败：false）</returns>
        public Boolean MakeDirectory(String FilePath)
        {
            Boolean Result = false;
            // The result reports whether the directory exists afterwards, so an existing directory
            // also gives true; CreateDirectory exceptions reach the caller.
            Result = Directory.Exists(FilePath);
            if (!Result)
                Directory.CreateDirectory(FilePath);
            Result = Directory.Exists(FilePath);
            return Result;
        }

        /// <summary>
        /// 按照目录来创建目录
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <returns>是否成功创建目录（成功：true，失败：false）</returns>
        public Boolean MKDirectory(String FilePath)
        {
            Boolean Result = false;

            // Same steps and result as MakeDirectory.
            Result = Directory.Exists(FilePath);
            if (!Result)
                Directory.CreateDirectory(FilePath);

            Result = Directory.Exists(FilePath);
            return Result;
        }

        /// <summary>
        /// 按照目录来删除目录
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <returns>是否成功删除目录（成功：true，失败：false）</returns>
        public Boolean RMDirectory(String FilePath)
        {
            Boolean Result = false;
            Result = Directory.Exists(FilePath);
            // Non-recursive delete, so a directory that still has contents makes Directory.Delete
            // throw to the caller; true means the directory existed before the call.
            if (Result)
                Directory.Delete(FilePath);
            return Result;
        }

        /// <summary>
        /// 按照文件名来删除文件
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <returns>是否成功删除文件（成功：true，失败：false）</returns>
        public Boolean DelFile(String FileName)
        {
            Boolean Result = false;
            Result = File.Exists(FileName);
            // Returns whether the file existed beforehand; a missing file gives false without an
            // exception.
            if (Result)
                File.Delete(FileName);
            return Result;
        }

        /// <summary>
        /// 按照目录来删除所有文件包括文件夹
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <returns>是否成功删除文件（成功：true，失败：false）</returns>
        public Boolean DelTree(String FilePath)
        {
            Boolean Result = false;
            Result = Directory.Exists(FilePath);
            // Recursive delete of the directory and everything under it; the result again reports
            // prior existence.
            if (Result)
                Directory.Delete(FilePath, true);
            return Result;
        }

        /// <summary>
        /// 按照文件名来读取分段上传的 文件长度（FilePoint）文件中的内容
        /// 并返回读取的值
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <returns>返回读取到的值</returns>
        public Int32 LoadFilePoint(String FileName)
        {
            Int32 OldPos1 = 0;
            Int32 OldPos2 = 0;
            Int32 Result = 0;
            String strText = "";

            // -1 is returned when the .fp file can't be read or holds no complete INDEX= line,
            // which signals that no progress has been recorded.
            String FIndex = "-1";
            String FStr = "INDEX=";
            Byte[] TempBytes;

            try
            {
                // Progress is kept in a companion file named FileName + ".fp"; SaveFilePoint
                // writes it, and SaveFromFile and SaveFromStream delete it.
                FileStream TempFStream1 = new FileStream(FileName + ".fp", FileMode.Open);
                Result = (int)TempFStream1.Length;
                TempBytes = new Byte[Result];
                TempFStream1.Read(TempBytes, 0, Result);
                TempFStream1.Close();

                strText = ByteToString(TempBytes);
            }
            catch (Exception Ex)
            {
                FError += Ex.ToString();
                return int.Parse(FIndex);
            }

            OldPos1 = strText.IndexOf(FStr);

            if (OldPos1 != -1)
            {
                // For "INDEX=3\r\n" the value runs from offset 6 to the line break, giving "3".
                OldPos2 = strText.IndexOf("\r\n", OldPos1 + 1);
                OldPos1 = OldPos1 + FStr.Length;
                if (OldPos2 != -1)
                {
                    FIndex = strText.Substring(OldPos1, OldPos2 - OldPos1);
                    // int.Parse runs outside the try, so a malformed number throws to the caller
                    // instead of returning -1.
                    return int.Parse(FIndex);
                }
                else
                    return int.Parse(FIndex);
            }
            else
                return int.Parse(FIndex);
        }

        /// <summary>
        /// 保存文件长度至（FilePoint）文件
        /// 这个方法主要是配合 分段上传所用
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <param name="Count">要保存到的长度值</param>
        /// <returns>是否保存成功（成功：true，失败：false）</returns>
        public Boolean SaveFilePoint(String FileName, Int32 Count)
        {
            Int32 Pos;
            Byte[] TempBytes;
            String strText = "INDEX=";

            try
            {
                // OpenOrCreate does not truncate, so writing "INDEX=9\r\n" over "INDEX=10\r\n"
                // leaves "INDEX=9\r\n\n". LoadFilePoint still reads this as 9 because it stops at
                // the first line break.
                FileStream TempFStream1 = new FileStream(FileName + ".fp", FileMode.OpenOrCreate);
                TempBytes = StringToByte(strText + Count.ToString() + "\r\n");
                Pos = TempBytes.Length;
                TempFStream1.Write(TempBytes, 0, Pos);
                TempFStream1.Close();

                return true;
            }
            catch (Exception Ex)
            {
                FError += Ex.ToString();
                return false;
            }
        }

        /// <summary>
        /// 按照文件名和文件数量来保存文件
        /// 主要用来 合并 保存分段上传的文件
        /// </summary>
        /// <param name="FileName">要保存的文件名</param>
        /// <param name="FileCount">这是个上传的次数</param>
        /// <returns>是否保存成功（成功：true，失败：false）</returns>
        public Boolean SaveFromFile(String FileName, Int32 FileCount)
        {
            Int32 OldPos;
            Byte[] TempBytes;
            String strText = "";

            strText = FileName + ".fp";
            // The progress file is removed first, since merging ends the upload.
            DelFile(strText);

            FileStream TempFStream1 = new FileStream(FileName, FileMode.Create);
            // FileCount is the last chunk number, not a count: 2 merges FileName.0, FileName.1 and
            // FileName.2, in that order.
            for (OldPos = 0; OldPos <= FileCount; OldPos++)
            {
                strText = FileName + "." + OldPos.ToString();
                // A missing chunk throws to the caller, and by then the chunks already merged have
                // been deleted.
                FileStream TempFStream2 = new FileStream(strText, FileMode.Open);
                TempBytes = new Byte[TempFStream2.Length];
                TempFStream2.Read(TempBytes, 0, (int)TempFStream2.Length);
                TempFStream1.Write(TempBytes, 0, (int)TempFStream2.Length);
                TempFStream2.Close();
                // Each chunk is deleted as soon as it has been appended.
                DelFile(strText);
            }
            TempFStream1.Close();

            // Any failure throws before this point, so reaching it means every chunk was merged.
            return true;
        }

        /// <summary>
        /// 按照文件名和文件数量来保存 签章数据包
        /// 主要用来 合并 保存分段上传的文件
        /// </summary>
        /// <param name="FileName">要保存的文件名</param>
        /// <param name="FileCount">这是个上传的次数</param>
        /// <returns>是否保存成功（成功：true，失败：false）</returns>
        public Boolean SaveFromStream(String FileName, Int32 FileCount)
        {
            String strText = "";

            strText = FileName + ".fp";
            DelFile(strText);

            // Chunk 0 starts a fresh target file, and later numbers append to it, so calls with 0,
            // 1 and 2 build the file in order.
            if (FileCount == 0)
                DelFile(FileName);

            FileStream TempFStream1 = new FileStream(FileName, FileMode.OpenOrCreate);
            // Seeks to the end because OpenOrCreate opens an existing file at its start.
            TempFStream1.Seek(0, SeekOrigin.End);
            // Uses FFileSize, so after MsgVariant(Byte[]) it is the received package's file
            // section that gets appended.
            TempFStream1.Write(FMsgFile, 0, FFileSize);
            TempFStream1.Close();

            return true;
        }


        /// <summary>
        /// 按照文件名将传入的 值进行解码并保存
        /// </summary>
        /// <param name="Value">要解码的数据</param>
        /// <param name="FileName">要保存的文件名</param>
        /// <returns>是否保存成功（成功：true，失败：false）</returns>
        public Boolean DecodeBase64ToFile(String Value, String FileName)
        {
            MemoryStream TempStream = new MemoryStream();
            Int32 OldPos;
            Int32 InPos;
            Int32 NewPos;
            Boolean Result = false;

            Byte[] InBytes;
            Byte[] OldChars = new Byte[4];

            try
            {
                InPos = 0;
                InBytes = StringToByte(Value);

                // Same group-of-four decoding as DecodeBase64, but the raw bytes go to disk
                // without conversion to text.
                while (InPos < InBytes.Length)
                {
                    for (OldPos = 0; OldPos <= 3; OldPos++)
                    {
                        if (InPos >= InBytes.Length)
                            OldChars[OldPos] = 64;
                        else
                        {
                            NewPos = TableBase64.IndexOf((char)InBytes[InPos]);
                            if (NewPos < 0)
                                NewPos = 65;
                            OldChars[OldPos] = (Byte)NewPos;
                        }
                        InPos++;
                    }
                    TempStream.WriteByte((Byte)(((OldChars[0] & 63) << 2) + ((OldChars[1] & 48) >> 4)));
                    if (OldChars[2] != 64)
                    {
                        TempStream.WriteByte((Byte)(((OldChars[1] & 15) << 4) + ((OldChars[2] & 60) >> 2)));
                        if (OldChars[3] != 64)
                        {
                            TempStream.WriteByte((Byte)(((OldChars[2] & 3) << 6) + (OldChars[3] & 63)));
                        }
                    }
                }

                FileStream TempFStream1 = new FileStream(FileName, FileMode.Create);
                TempStream.Position = 0;
                // GetBuffer can be longer than the data written, so only Length bytes are copied.
                TempFStream1.Write(TempStream.GetBuffer(), 0, (int)TempStream.Length);
                TempFStream1.Close();

                Result = true;

            }
            catch (Exception Ex)
            {
                FError += Ex.ToString();
                Result = false;
            }

            return Result;
        }


        /// <summary>
        /// IN：Byte[]
        /// 返回：int
        /// 处理字节 byte[] 类型数据转换成 Int32 类型数据
        /// </summary>
        /// <param name="b">Byte[]类型</param>
        /// <returns>Int32格式的值</returns>
        private Int32 byteToInt(Byte[] b)
        {
            Int32 iOutcome = 0;
            // Reads little-endian, with b[3] most significant; {0, 1, 0, 0} adds 0, 0, then 1,
            // multiplying by 256 after each, giving 256, and b[0] then adds 0.
            for (Int32 bLoop = 3; bLoop > 0; bLoop--)
            {
                if (b[bLoop] >= 0)
                    iOutcome += b[bLoop];
                else
                    iOutcome = iOutcome + 256 + b[bLoop];
                iOutcome *= 256;
            }
            if (b[0] >= 0)
                iOutcome += b[0];
            else
                iOutcome = iOutcome + 256 + b[0];
            return iOutcome;
        }

        /// <summary>
        /// 将文档的比对信息 结构体【TSeDocument】滤掉
        /// </summary>
        /// <param name="Value">包含 比对信息 结构体【TSeDocument】的文档信息</param>
        /// <returns>滤掉 比对信息 结构体【TSeDocument】后的文档数据</returns>
        public Byte[] ToDocument(Byte[] Value)
        {
            Byte[] LongBytes = new Byte[4];
            Byte[] Flag = new Byte[] { 68, 73, 82, 71 };
            Byte[] TempBytes = null;

            Int32 iFlag = 0;
            Int32 iSize = 0;
            Int32 iPos = 0;

            try
            {
                // The marker is converted with the same byte order as the header fields, so it can
                // be compared with the first field directly.
                iFlag = byteToInt(Flag);

                MemoryStream TempStream = new MemoryStream(Value);

                // A marked document starts with four 4-byte little-endian integers: the marker and
                // the document length, then two values that are read and discarded to move past
                // the 16-byte header.
                TempStream.Read(LongBytes, 0, 4);
                iSize = byteToInt(LongBytes);
                TempStream.Read(LongBytes, 0, 4);
                iPos = byteToInt(LongBytes);
                TempStream.Read(LongBytes, 0, 4);
                byteToInt(LongBytes);
                TempStream.Read(LongBytes, 0, 4);
                byteToInt(LongBytes);

                // Without the marker the whole input is the document, so the stream is rewound and
                // its full length is copied.
                if (iSize != iFlag)
                {
                    TempStream.Position = 0;
                    iPos = (Int32)TempStream.Length;
                }

                // A stated length larger than the bytes left after the header throws here, and the
                // catch then returns null because TempBytes is still unassigned.
                if (iPos > TempStream.Length - TempStream.Position)
                    throw new InvalidDataException("Document size exceeds data length.");

                TempBytes = new Byte[iPos];
                // Only the stated document length is kept; any bytes after it are dropped.
                TempStream.Read(TempBytes, 0, iPos);

                return TempBytes;
            }
            catch (Exception Ex)
            {
                FError += Ex.ToString();
                return TempBytes;
            }
        }
    }   // end of Class  iMsgServer2000
}   // end of namespace ZenmeVio
