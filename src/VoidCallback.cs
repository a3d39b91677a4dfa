/// <summary>
/// A method with no arguments and no result, as <see cref="RetryHelper"/> runs it.
/// </summary>
internal delegate void VoidCallback();
