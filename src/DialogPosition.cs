/// <summary>
/// Where a dialog speaker stands; Dialog.position holds these numbers, so the dialog XML writes
/// 0, 1 or 2. Any other number is drawn on the left.
/// </summary>
public enum DialogPosition
{
	LEFT = 0,
	RIGHT = 1,
	MIDDLE = 2
}
