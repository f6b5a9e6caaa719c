/// <summary>
/// Callback type that takes the keyboard height when it is about to show.
/// </summary>
public delegate void KeyboardWillShowEvent(float keyboardHeight);
