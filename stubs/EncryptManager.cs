// Stand-in for the project's EncryptManager, whose decoder is missing from the first commit. Hidden strings
// stay hidden: decode decodes nothing and returns one fixed placeholder for every input, so every hidden
// name (PlayerPrefs keys, tags, scene, pool and coroutine names, label texts, URLs) comes out the same.
public class EncryptManager
{
	static readonly EncryptManager instance = new EncryptManager ();

	public static EncryptManager getInstance ()
	{
		return instance;
	}

	public string decode (string value)
	{
		return "<hidden>";
	}
}
