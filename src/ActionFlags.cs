/// <summary>
/// Three action kinds, numbered by order: CollectTrashAction 0, ClearTrashAction 1, NormalAction 2.
/// </summary>
public enum ActionFlags
{
	CollectTrashAction, ClearTrashAction, NormalAction
}
