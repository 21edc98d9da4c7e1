/*
 * Drives one serial keypad device with an 18-key grid of LEDs and a caption display. It keeps a
 * 2-column by 9-row grid of key records (caption, function key id, LED color), mirrors LED colors
 * and a rendered caption bitmap to the device, and turns incoming press and release messages back
 * into function key ids. Commands are short byte sequences written to the port. Replies arrive on
 * the port's DataReceived thread, where ReadInput parses them and passes them to ReadKey or
 * ReadVersion. Every write path first checks m_serialPort and m_isFaulted, and any exception
 * during a write sets m_isFaulted, after which the instance sends nothing more.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace UccAPI
{
    internal class UccSnomD7Device
    {
        /// <summary>
        /// Raised from ReadKey on the serial receive thread. It carries the function key id stored
        /// at the pressed position (an empty string for an unassigned key) and true for a press,
        /// false for a release.
        /// </summary>
        internal event SnomKeyPressHandler KeyPressed;

        /// <summary>
        /// Grid size used by the constructor, the drawing loop and all bounds checks. The wrapper
        /// also reads both values to lay out keys, so changing them changes how many function keys
        /// each device takes (2 × 9 = 18 by default).
        /// </summary>
        internal ushort ColumnCount = 2;
        internal ushort KeysPerColumnCount = 9;

        /// <summary>
        /// Size of the caption image before rotation. SetBitmapArea rejects a bitmap of any other
        /// size, and its 7680-byte payload depends on these values.
        /// </summary>
        private const ushort BitmapAreaWidth = 160;
        private const ushort BitmapAreaHeight = 384;

        private string m_friendlyName;
        private string m_comPortName;
        private string m_version;
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        private SerialPort m_serialPort;
        /// <summary>
        /// Set on any write failure, failed Open or failed probe. Nothing in this class clears it,
        /// so a faulted instance stays silent until the wrapper replaces it.
        /// </summary>
        private bool m_isFaulted;
        /// <summary>
        /// While true, UpdateDisplay returns at once, so several SetKeyInfo calls can be made
        /// without re-sending the bitmap each time.
        /// </summary>
        private bool m_isDisplayUpdatePaused;

        /// <summary>
        /// Indexed [column][row]. Every cell is created once in the constructor and afterwards only
        /// mutated, so references held in m_functionKeyId2KeyInfoMap stay valid.
        /// </summary>
        private List<List<UccKeyInfo>> m_keyInfos = new List<List<UccKeyInfo>>();

        /// <summary>
        /// Maps a function key id to the grid cells carrying it. SetKeyInfo fills it and
        /// ClearScreenAndLeds empties it.
        /// </summary>
        private MultiValueDictionary<string, UccKeyInfo> m_functionKeyId2KeyInfoMap = new MultiValueDictionary<string, UccKeyInfo>();

        internal UccSnomD7Device(string friendlyName, string comPortName)
        {
            m_friendlyName = friendlyName;
            m_comPortName = comPortName;

            // The grid must exist before Open runs, because Open calls ClearScreenAndLeds, which
            // walks every cell.
            for (int columnIndex = 0; columnIndex < ColumnCount; columnIndex++)
            {
                m_keyInfos.Add(new List<UccKeyInfo>());

                for (int rowIndex = 0; rowIndex < KeysPerColumnCount; rowIndex++)
                {
                    m_keyInfos[columnIndex].Add(new UccKeyInfo(rowIndex, columnIndex));
                }
            }

            // If Open fails, the instance is marked faulted but is still constructed, and
            // RequestVersion then returns early. The wrapper checks IsFaulted and IsOpen
            // afterwards and drops such an instance.
            Open();

            // The reply is not awaited here; ReadVersion reads it later on the receive thread.
            RequestVersion();
        }

        #region Properties
        internal bool DisplayUpdatePaused
        {
            get {
                return m_isDisplayUpdatePaused;
            }

            // Turning the pause off triggers one redraw that includes every caption set in the
            // meantime; turning it on sends nothing.
            set {
                m_isDisplayUpdatePaused = value;
                if (m_isDisplayUpdatePaused)
                {
                    return;
                }

                UpdateDisplay();
            }
        }

        internal string FriendlyName
        {
            get { return m_friendlyName; }
        }

        internal string ComPortName
        {
            get { return m_comPortName; }
        }

        internal string Version
        {
            get { return m_version; }
        }

        /// <summary>
        /// Returns false when there is no port or the instance is faulted, even if the underlying
        /// port still reports itself open.
        /// </summary>
        internal bool IsOpen
        {
            get
            {
                if (m_serialPort == null)
                {
                    return false;
                }

                if (m_isFaulted)
                {
                    return false;
                }

                return m_serialPort.IsOpen;
            }
        }

        internal bool IsFaulted
        {
            get { return m_isFaulted; }
        }
        #endregion Properties

        /// <summary>
        /// Health probe used by the wrapper's refresh. It sends a version request and treats any
        /// exception as a dead port. An IOException is logged at Info level and anything else as an
        /// error, and both set the faulted flag. A successful write only shows the port accepted
        /// the bytes. Any reply is consumed by ReadVersion, which discards it once a version is
        /// known.
        /// </summary>
        internal bool IsDeviceOpenAndRunning()
        {
            try
            {
                if (m_isFaulted)
                {
                    return false;
                }

                if (m_serialPort == null)
                {
                    return false;
                }

                if (!m_serialPort.IsOpen)
                {
                    return false;
                }

                m_serialPort.Write("V");
            }
            catch (System.IO.IOException ex)
            {
                m_logger.Info("COM Port {0} is in faulted state; {1}", m_comPortName, ex.Message);
                m_isFaulted = true;
                return false;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
                m_isFaulted = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The SerialPort is created and its events are hooked only on the first call, so calling
        /// Open again reuses the same object without subscribing twice. DTR is raised before
        /// opening, and a successful open is followed by a clear command so the device starts
        /// blank. Any failure, including a port already in use, only logs and sets the faulted
        /// flag.
        /// </summary>
        internal void Open()
        {
            try
            {
                if (m_serialPort == null)
                {
                    m_serialPort = new SerialPort(m_comPortName);
                    m_serialPort.Disposed += m_serialPort_Disposed;
                    m_serialPort.DataReceived += m_serialPort_DataReceived;
                    m_serialPort.ErrorReceived += m_serialPort_ErrorReceived;
                    m_serialPort.PinChanged += m_serialPort_PinChanged;
                }

                m_serialPort.DtrEnable = true;
                m_serialPort.Open();

                ClearScreenAndLeds();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
                m_isFaulted = true;
            }
        }

        /// <summary>
        /// Dropping the reference here makes every later command method return early instead of
        /// touching a disposed port.
        /// </summary>
        private void m_serialPort_Disposed(object sender, EventArgs e)
        {
            try
            {
                m_logger.Trace("");
                m_serialPort = null;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Resets the cached grid and the id map even when no command can be sent, so the in-memory
        /// state is blank after every call. Only then is the single 'C' command written. The
        /// caption bitmap is not redrawn here.
        /// </summary>
        internal void ClearScreenAndLeds()
        {
            try
            {
                for (int columnIndex = 0; columnIndex < ColumnCount; columnIndex++)
                {
                    for (int rowIndex = 0; rowIndex < KeysPerColumnCount; rowIndex++)
                    {
                        m_keyInfos[columnIndex][rowIndex].Caption = string.Empty;
                        m_keyInfos[columnIndex][rowIndex].FunctionKeyId = string.Empty;
                        m_keyInfos[columnIndex][rowIndex].Color = UccSnomD7Color.LedOff;
                    }
                }

                m_functionKeyId2KeyInfoMap.Clear();

                if (m_serialPort == null)
                {
                    return;
                }

                if (m_isFaulted)
                {
                    return;
                }

                m_serialPort.Write("C");
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
                m_isFaulted = true;
            }
        }

        /// <summary>
        /// Packs a grid position into one byte: the row goes in the low nibble and bit 0x10 marks
        /// column 1. Example: row 3, column 1 gives 0x13; row 3, column 0 gives 0x03.
        /// </summary>
        private byte GetKeyByte(int row, int column)
        {
            int keyByte = column == 1 ? 0x10 : 0x00;
            return (byte)(row | keyByte);
        }

        /// <summary>
        /// Inverse of GetKeyByte for the column: if bit 0x10 is set the column is 1, e.g. 0x13 → 1.
        /// Bits above 0x10 are ignored.
        /// </summary>
        private int GetColumn(int keyChar)
        {
            int isLeftKey = keyChar & 0x10;
            return (isLeftKey != 0) ? 1 : 0;
        }

        /// <summary>
        /// Takes the low nibble of the key byte, e.g. 0x13 → 3. Values 0–15 are possible, so
        /// callers must still range-check.
        /// </summary>
        private int GetRow(int keyChar)
        {
            return keyChar & 0x0F;
        }

        /// <summary>
        /// Red, green and yellow map to 0x05, 0x06 and 0x07. LedOff and any other value fall back
        /// to 0x00.
        /// </summary>
        private byte GetLedColorAndStateByte(UccSnomD7Color color)
        {
            switch (color)
            {
                case UccSnomD7Color.LedRed:
                    return 0x05;
                case UccSnomD7Color.LedGreen:
                    return 0x06;
                case UccSnomD7Color.LedYellow:
                    return 0x07;
                default:
                    return 0x00;
            }
        }

        /// <summary>
        /// Unknown ids are ignored without error. When the same id sits on several cells, each of
        /// them is set.
        /// </summary>
        internal void SetLed(string functionKeyId, UccSnomD7Color color)
        {
            HashSet<UccKeyInfo> keyInfos = null;

            if (!m_functionKeyId2KeyInfoMap.TryGetValue(functionKeyId, out keyInfos))
            {
                return;
            }


            foreach (UccKeyInfo keyInfo in keyInfos)
            {
                SetLed(keyInfo.Row, keyInfo.Column, color);
            }
        }

        /// <summary>
        /// The cached color is stored before the write, so the grid reflects the request even if
        /// the write then throws. The command is three bytes: 0x4C, the packed key byte and the
        /// color byte.
        /// </summary>
        internal void SetLed(int row, int column, UccSnomD7Color color)
        {
            try
            {
                if (m_serialPort == null)
                {
                    return;
                }

                if (m_isFaulted)
                {
                    return;
                }

                if (row >= KeysPerColumnCount)
                {
                    return;
                }

                if (column < 0)
                {
                    return;
                }

                if (column >= ColumnCount)
                {
                    return;
                }

                m_keyInfos[column][row].Color = color;

                byte[] buffer = new byte[3];

                buffer[0] = 0x4C;

                buffer[1] = GetKeyByte(row, column);
                buffer[2] = GetLedColorAndStateByte(color);

                m_serialPort.Write(buffer, 0, 3);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
                m_isFaulted = true;
            }
        }

        /// <summary>
        /// Assigns caption, id and LED color to one cell. The id is added to the map without
        /// removing any id the cell held before, so the wrapper clears the device before
        /// reassigning. Unless display updates are paused, the whole caption bitmap is redrawn and
        /// re-sent after each call.
        /// </summary>
        internal void SetKeyInfo(int row, int column, UccSnomD7Color color, string caption, string functionKeyId)
        {
            try
            {
                if (row >= KeysPerColumnCount)
                {
                    return;
                }

                if (column < 0)
                {
                    return;
                }

                if (column >= ColumnCount)
                {
                    return;
                }

                UccKeyInfo keyInfo = m_keyInfos[column][row];
                keyInfo.Caption = caption;
                keyInfo.FunctionKeyId = functionKeyId;

                m_functionKeyId2KeyInfoMap.Add(functionKeyId, keyInfo);

                SetLed(row, column, color);
                UpdateDisplay();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
                m_isFaulted = true;
            }
        }

        /// <summary>
        /// Sends a bare 'V'; ReadInput and ReadVersion parse the device's answer asynchronously.
        /// </summary>
        private void RequestVersion()
        {
            try
            {
                if (m_serialPort == null)
                {
                    return;
                }

                if (m_isFaulted)
                {
                    return;
                }

                m_serialPort.Write("V");
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
                m_isFaulted = true;
            }
        }

        /// <summary>
        /// Accepts levels from 0 to 100 inclusive and sends the level as one raw byte after the
        /// 0x42 command. Out-of-range values are dropped without error.
        /// </summary>
        internal void SetBacklight(int level)
        {
            try
            {
                if (m_serialPort == null)
                {
                    return;
                }

                if (m_isFaulted)
                {
                    return;
                }

                if (level < 0)
                {
                    return;
                }

                if (level > 100)
                {
                    return;
                }

                byte[] buffer = new byte[2];

                buffer[0] = 0x42;
                buffer[1] = (byte)level;

                m_serialPort.Write(buffer, 0, 2);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
                m_isFaulted = true;
            }
        }

        /// <summary>
        /// Renders all 18 captions into a 160 × 384 image and passes it to SetBitmapArea.
        /// Exceptions here are swallowed without setting the faulted flag; only a failing write
        /// inside SetBitmapArea marks the device faulted.
        /// </summary>
        private void UpdateDisplay()
        {
            try
            {
                if (m_isDisplayUpdatePaused)
                {
                    return;
                }

                var backColor = Color.White;
                var textColor = Color.Black;

                using (Bitmap bmp = new Bitmap(BitmapAreaWidth, BitmapAreaHeight))
                {
                    using (Graphics gr = Graphics.FromImage(bmp))
                    {
                        using (var font = new Font("Small Fonts Regular", 13, GraphicsUnit.Pixel))
                        {
                            // backBrush takes textColor (black) and textBrush takes backColor
                            // (white), so the area is filled black and the captions are drawn
                            // white.
                            Brush backBrush = UccSkinManager.GetSolidColorBrush(textColor);
                            Brush textBrush = UccSkinManager.GetSolidColorBrush(backColor);
                            Rectangle bmpArea = new Rectangle(0, 0, BitmapAreaWidth, BitmapAreaHeight);
                            gr.FillRectangle(backBrush, bmpArea);

                            // Antialiasing is off and text uses one bit per pixel, so every pixel
                            // stays pure black or white before the 1 bpp conversion in
                            // SetBitmapArea.
                            gr.SmoothingMode = SmoothingMode.None;
                            gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                            gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

                            // Each caption slot is 21 px high, so the 18 slots use 378 of the 384
                            // rows.
                            int height = 21;           
                            int xFirstColumnOffset = 5;
                            int width = (int)BitmapAreaWidth - xFirstColumnOffset;

                            StringFormat strFormat = new StringFormat(StringFormatFlags.NoWrap);
                            strFormat.Trimming = StringTrimming.EllipsisCharacter;

                            for (int columnIndex = 0; columnIndex < ColumnCount; columnIndex++)
                            {
                                int x = 0;
                                strFormat.Alignment = StringAlignment.Near;
                                // Column 0 is drawn left-aligned from x = 0 and column 1
                                // right-aligned from x = 5, both 155 px wide.
                                if (columnIndex == 1)
                                {
                                    strFormat.Alignment = StringAlignment.Far;
                                    x = xFirstColumnOffset;
                                }

                                for (int rowIndex = 0; rowIndex < KeysPerColumnCount; rowIndex++)
                                {
                                    string caption = m_keyInfos[columnIndex][rowIndex].Caption;
                                    // Slots interleave the two columns at y = (row × 2 + column) ×
                                    // 21. Column 0 row 0 sits at 0, column 1 row 0 at 21, column 0
                                    // row 1 at 42, and the last slot (column 1 row 8) at 357.
                                    RectangleF stringArea = new RectangleF(x, (rowIndex * ColumnCount + columnIndex) * height, width, height);
                                    gr.DrawString(caption, font, textBrush, stringArea, strFormat);
                                }
                            }

                            SetBitmapArea(bmp);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends the caption image as one 7689-byte message: a 9-byte header followed by 7680 bytes
        /// of 1 bpp pixel data. The size checks guarantee that the pixel data fills exactly that
        /// many bytes.
        /// </summary>
        private void SetBitmapArea(Bitmap bmp)
        {
            try
            {
                if (m_serialPort == null)
                {
                    return;
                }

                if (m_isFaulted)
                {
                    return;
                }

                if (bmp.Width != BitmapAreaWidth)
                {
                    return;
                }

                if (bmp.Height != BitmapAreaHeight)
                {
                    return;
                }

                // The header bytes are the same on every call; only the pixel payload from byte 9
                // onward changes.
                byte[] buffer = new byte[7689];

                buffer[0] = 0x41;                  // char bitmapAreaCommand = 'A';

                buffer[1] = 0;
                buffer[2] = 0;

                buffer[3] = 0;
                buffer[4] = 159;

                buffer[5] = 1;

                buffer[6] = 127;
                buffer[7] = 30;

                buffer[8] = 0;

                // Set correct orientation of bitmap
                bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);

                Rectangle rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                // Requesting Format1bppIndexed makes GDI+ convert the default 32 bpp bitmap to one
                // bit per pixel. After rotation the image is 384 × 160, so the stride is 384 / 8 =
                // 48 bytes, and 48 × 160 = 7680 bytes matches the copy below.
                BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);

                IntPtr ptr = bmpData.Scan0;
                int bytes = Math.Abs(bmpData.Stride) * bmp.Height;
                byte[] rgbValues = new byte[bytes];

                Marshal.Copy(ptr, rgbValues, 0, bytes);

                // The pixels are copied out before unlocking, because Scan0 is valid only while
                // the bits are locked.
                bmp.UnlockBits(bmpData);

                Buffer.BlockCopy(rgbValues, 0, buffer, 9, 7680);

                m_serialPort.Write(buffer, 0, 7689);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
                m_isFaulted = true;
            }
        }

        /// <summary>
        /// Closes and disposes the port. When the instance is faulted, it skips Close and the
        /// unsubscribing and goes straight to Dispose. Errors are logged and never rethrown, and
        /// the faulted flag is left as it is.
        /// </summary>
        internal void Close()
        {
            try
            {
                m_logger.Trace("");

                if (m_serialPort == null)
                {
                    return;
                }

                if (!m_isFaulted)
                {
                    if (m_serialPort.IsOpen)
                    {
                        m_serialPort.Close();
                    }

                    m_serialPort.DataReceived -= m_serialPort_DataReceived;
                    m_serialPort.ErrorReceived -= m_serialPort_ErrorReceived;
                    m_serialPort.PinChanged -= m_serialPort_PinChanged;

                    m_serialPort.Disposed += m_serialPort_Disposed;
                }

                // Disposing raises Disposed, and its handler clears the field as well.
                m_serialPort.Dispose();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            finally
            {
                // The port reference is always dropped, even when closing or disposing the port
                // failed.
                m_serialPort = null;
            }

            m_logger.Trace("Done");
        }

        private void m_serialPort_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
        }

        private void m_serialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
        }

        /// <summary>
        /// SerialPort raises this on a secondary thread, which can run at the same time as writes
        /// from other threads. Only character events are handled; Eof is ignored.
        /// </summary>
        private void m_serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialData eventType = e.EventType;
            if (eventType == SerialData.Chars)
            {
                ReadInput();
            }
        }

        /// <summary>
        /// Runs after a 'V' tag byte has been consumed. The next byte gives the length, followed by
        /// that many characters. Characters that are not letters, digits, whitespace or punctuation
        /// are dropped, so the stored string can be shorter than the length byte. Only the first
        /// non-empty result is kept; later replies, such as the answers to health probes, are read
        /// off the port and discarded.
        /// </summary>
        private void ReadVersion()
        {
            try
            {
                if (m_serialPort == null)
                {
                    return;
                }

                if (m_isFaulted)
                {
                    return;
                }

                int versionSize = m_serialPort.ReadByte();

                string version = string.Empty;
                for (int count = 0; count < versionSize; count++)
                {
                    char appendChar = (char)m_serialPort.ReadChar();
                    if (Char.IsLetterOrDigit(appendChar) || Char.IsWhiteSpace(appendChar) || Char.IsPunctuation(appendChar))
                    {
                        version += appendChar;
                    }
                }

                if (string.IsNullOrEmpty(m_version))
                {
                    m_version = version;
                    m_logger.Info("Version: {0}", m_version);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Runs after a 'P' or 'R' tag byte. It reads the key byte, then discards four more bytes
        /// so the next read starts at the next message. ReadByte waits for bytes that have not
        /// arrived yet. Exceptions are logged but do not set the faulted flag.
        /// </summary>
        private void ReadKey(bool pressed)
        {
            try
            {
                if (m_serialPort == null)
                {
                    return;
                }

                if (m_isFaulted)
                {
                    return;
                }

                int keyChar = m_serialPort.ReadByte();

                for (int index = 0; index < 4; index++)
                {
                    m_serialPort.ReadByte();
                }

                // Example: key byte 0x15 gives row 5, column 1, so the id stored at
                // m_keyInfos[1][5] is reported.
                int row = GetRow(keyChar);
                int column = GetColumn(keyChar);

                if (row < 0)
                {
                    return;
                }

                if (row > KeysPerColumnCount)
                {
                    return;
                }

                if (column < 0)
                {
                    return;
                }

                if (column > ColumnCount)
                {
                    return;
                }

                string functionKeyId = m_keyInfos[column][row].FunctionKeyId;

                m_logger.Trace("Row: {0}, Column: {1}, pressed: {2}, port: {3}, function key id: {4}", row, column, pressed, m_comPortName, functionKeyId);

                KeyPressed?.Invoke(functionKeyId, pressed);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Drains everything currently buffered. Each message starts with a tag byte; bytes that
        /// are not 'P', 'R' or 'V' are skipped one at a time until a known tag appears.
        /// </summary>
        private void ReadInput()
        {
            try
            {
                if (m_serialPort == null)
                {
                    return;
                }

                if (m_isFaulted)
                {
                    return;
                }

                while (m_serialPort.BytesToRead > 0)
                {
                    int input = m_serialPort.ReadByte();
                    // ReadByte returns -1 at end of stream, which stops the loop.
                    if (input == -1)
                    {
                        break;
                    }

                    switch (input)
                    {
                        case 'P':
                            ReadKey(true);
                            break;
                        case 'R':
                            ReadKey(false);
                            break;
                        case 'V':
                            ReadVersion();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }
    }
}
