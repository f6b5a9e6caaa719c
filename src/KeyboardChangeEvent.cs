/// <summary>
/// Callback type that receives the new keyboard height when it changes.
/// </summary>
public delegate void KeyboardChangeEvent(float keyboardHeight);
