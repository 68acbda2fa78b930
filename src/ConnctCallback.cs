/// <summary>
/// Connect の通信状況を受け取るコールバック.
/// INIT で post/param/add_prm を積み、VALIDATE で応答を確かめ、FINISH で text/bytes を受け取る.
/// </summary>
public delegate void ConnctCallback(ConnectStatus stat, ref ConnectContainer container);
