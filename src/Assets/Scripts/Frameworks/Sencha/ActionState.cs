/// <summary>
/// Four run states an action can be in, from not running to complete.
/// </summary>
public enum ActionState
{
    ActionNotRunning,
    ActionRun,
    ActionPause,
    ActionComplete
};
