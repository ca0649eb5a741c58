/// <summary>
/// One car task: its text and whether it is done.
/// </summary>
[System.Serializable]
public class TaskData {

	public string text;
	public bool done;
}
