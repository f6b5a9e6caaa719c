/// <summary>
/// Parameterless callback type for a keyboard that is about to hide.
/// </summary>
public delegate void KeyboardWillHideEvent();
