/// <summary>
/// Message codes grouped as window, dialog, button and loading box, numbered from WIN_OPEN 0 to
/// LOADINGBOX_LoadFinish 13.
/// </summary>
public enum message_type
    {
        //window
        WIN_OPEN,
        WIN_REOPEN,
        WIN_MinimizeHide,
        WIN_InActiveHide,
        WIN_DISTROY,

        //dialog
        DIALOG_ButtonYES,
        /// <summary>
        /// Dialog codes start at 5, after the five window codes.
        /// </summary>
        DIALOG_ButtonNO,
        DIALOG_ButtonCANCEL,
        DIALOG_ButtonRETRY,
        DIALOG_DISTROY,

        //button
        BUTTON_ButtonCLICK,

        //loading box
        LOADINGBOX_START,
        LOADINGBOX_DISTROY,
        LOADINGBOX_LoadFinish
    }
