/*
 * Enumerations of screen kinds, control actions and message names. ServerMessageHelper turns
 * ServerMessages members into text with ToString, so renaming a member changes the built message
 * text.
 */
namespace FenriZa.Pdt
{
    public enum ScreenType
    {
        Menu,
        User
    }

    public enum ServerMessages
    {
        SubscriptionInformation,
        StartProcess,
        RequestSkinInformation,
        ScreenLayoutConfirm,
        Heartbeat
    }

    public enum ClientMessages
    {
        RequestSubscriptionInformation,
        InvalidSubscriptionInformation,
        DeviceInformation,
        SkinInformation,
        ScreenLayout,
        Heartbeat,
        ErrorMessage,
        Disconnect
    }

    public enum ControlAction
    {
        None,
        Confirm,
        Refresh,
        Exit
    }

}
