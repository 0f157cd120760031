/*
 * Lists button kinds as an int-backed enum: None is 0, then named actions up to Hoz at 24, then
 * Ctrl-key shortcuts, and Minimize last. All values follow declaration order.
 */
namespace allebex
{
    public enum CGButtonClass
    {
        None,//0
        Bearbeiten,//1
            Config,//2
            Copy,  //3
            Delete,//4
            Print, //5
            PrintPreview, //6
            Exit, //7
            Geldsack, //8
            Help,     //9
            Historie, //10
            Hotkey,   //11
            Neuanlage, //12
            Next,      //13
            Prev,      //14
            Save,      //15
            SaveAndExit, //16
            Weiter, //17
            Search,      //18
            Stop,        //19
            Undo,       //20
            UnSelect,   //21
            Zoom,        //22
            Daisy,        //23
            Hoz,          //24
            /// <summary>
            /// The implicit count continues here: CTRL_0 is 25 and CTRL_9 is 34.
            /// </summary>
            CTRL_0,
            CTRL_1,
            CTRL_2,
            CTRL_3,
            CTRL_4,
            CTRL_5,
            CTRL_6,
            CTRL_7,
            CTRL_8,
            CTRL_9,
            /// <summary>
            /// Letter shortcuts start at 35 with CTRL_A. Some letters have no member, so CTRL_D is
            /// 37, not 38, and a value cannot be worked out from its letter's offset.
            /// </summary>
            CTRL_A,
            CTRL_B,
            CTRL_D,
            CTRL_E,
            CTRL_F,
            CTRL_G,
            CTRL_I,
            CTRL_J,
            CTRL_K,
            CTRL_L,
            CTRL_M,
            CTRL_N,
            CTRL_O,
            CTRL_P,
            CTRL_Q,
            CTRL_R,
            CTRL_S,
            CTRL_T,
            CTRL_U,
            CTRL_W,
            CTRL_Y,
            CTRL_LT,
            /// <summary>
            /// Minimize is 57, after CTRL_LT at 56; inserting a member above shifts every later
            /// value.
            /// </summary>
            Minimize
        }
}
