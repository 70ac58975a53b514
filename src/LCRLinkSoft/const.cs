/*
 * Groups the program's named constants into classes: application name and version, protocol and
 * buffer sizes, text and file limits, measurement functions, Windows message codes, an encoding
 * name, unit indexes with their labels, language and interval codes, and status bit masks.
 */
namespace LCRLinkSoft
{
    // アプリケーション
    class APP
    {
        public const string NAME = "LCRLink";
        public const string VERSION = "1.03";
    }

    public class Define
    {
        /// <summary>
        /// ASCII carriage-return and line-feed byte values.
        /// </summary>
        public const int CR = 0x0D;
        public const int LF = 0x0A;
        public const int MAX_SIZE = 256;
        public const int DATA_LEN = 17;
        public const int RESPONSE_TIMEOUT_TIMES = 10;
    }

    public class TimeSelect
    {
        public const int FAST   = 0x00;
        public const int SECOND = 0x01;
        public const int MINUTE = 0x02;
    };
    public class TextDef
    {
        public const int MAX_LINE_NUM = 6500;
        public const int DELETE_LINE_NUM = 500;
    };
    public class FileDef
    {
        public const int MAX_LINE_NUM = 65000;	// 1ファイルの最大行数
        public const int MAX_FILE_NUM = 1000;	// ファイルの最大数
        public const int RCV_COUNT_MAX = 50;
    };
    public class FuncDef
    {
        public const int L = 0x01;
        public const int C = 0x02;
        public const int R = 0x03;
        public const int DCR = 0x04;
    }

    // ウインドズ定数定義
    class WINDOWS_DEF
    {
        /// <summary>
        /// Win32 values, with WM_SYSCOMMAND (274 is 0x0112), WM_MOUSEACTIVATE (33) and WM_ACTIVATE
        /// (6) written in decimal. SC_MASK clears the low four bits of a system-command code before
        /// it is compared with SC_CLOSE, SC_MINIMIZE and the others.
        /// </summary>
        public const int SC_CLOSE     =   0xF060;
        public const int MF_BYCOMMAND = 0x00000000;
        public const int WM_SYSCOMMAND = 274;
        public const int SC_MASK = 0xFFF0;
        public const int SC_MINIMIZE = 0xF020; 
        public const int SC_MAXIMIZE = 0xF030;
        public const int SC_RESTORE  = 0xF120;
        public const int WM_MOUSEACTIVATE = 33;
        public const int WM_ACTIVATE = 6;
    }

    // キャラクタコード
    class CHAR_CODE
    {
        public const string SHIFT_JIS = "Shift_JIS";
    }

    // 測定値単位
    class Units
    {
        /// <summary>
        /// Each constant is the index of its label in ascii, and EventLogForm fills its unit combo
        /// boxes from ascii. Reordering either list therefore changes which unit a stored index
        /// means.
        /// </summary>
        public const int Ohm = 0;
        public const int kOhm = 1;
        public const int MOhm = 2;
        public const int uH = 3;
        public const int mH = 4;
        public const int H = 5;
        public const int kH = 6;
        public const int pF = 7;
        public const int nF = 8;
        public const int uF = 9;
        public const int mF = 10;

        public static string[] ascii = new string[] { "Ohm", 
                                                       "kOhm", 
                                                       "MOhm", 
                                                       "uH", 
                                                       "mH", 
                                                       "H", 
                                                       "kH", 
                                                       "pF", 
                                                       "nF", 
                                                       "uF", 
                                                       "mF" };
    }

    // 言語
    class LANGUAGE
    {
        /// <summary>
        /// ResourceMng treats DEFAULT the same as ENGLISH.
        /// </summary>
        public const int DEFAULT  = 0;
        public const int JAPANESE = 1;
        public const int ENGLISH  = 2;
    }

    // 測定間隔
    class INTERVAL
    {
        /// <summary>
        /// SettingData.setDefault stores FAST (0) as IntervalIndex, which is kept as a combo-box
        /// index.
        /// </summary>
        public const int FAST = 0;
        public const int SEC = 1;
        public const int MIN = 2;
        public const int HOUR = 3;
        public const int MANUAL = 4;
    }

    // ステータス0
    class STATUS0
    {
        /// <summary>
        /// Each flag is a single bit, so several can be set at once and are tested with a bitwise
        /// AND; e.g. 0x05 means HOLD and REL together.
        /// </summary>
        public const byte HOLD   = 0x01;	// ホールド中
        public const byte RELRF  = 0x02;	// REL基準値入力中
        public const byte REL    = 0x04;	// REL演算中
        public const byte CAL    = 0x08;	// OPEN/SHORT補正中
        public const byte SORT   = 0x10;	// SORT判定中
        public const byte AUTOLCR= 0x20;	// LCR AUTOによる抵抗値変更中
        public const byte AMOD   = 0x40;	// 7:自動再開放/4:一時再開放
        public const byte MOD    = 0x80;	// 7:周波数切換/4:FUNC切換
    }

    // データグリッドビュー定義
    public class DataGridDef
    {
        public const int MAX_LINE_NUM = 5000;	// 測定データ行数
    };

}
