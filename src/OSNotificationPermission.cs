/// <summary>
/// Three notification permission states: undecided, granted or refused.
/// </summary>
public enum OSNotificationPermission {
    NotDetermined,
    Authorized,
    Denied
}
