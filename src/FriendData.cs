/*
 * Plain field holder for one friend, read by list rows and profile views for labels and icons.
 */
using UnityEngine;

//フレンドデータ
public class FriendData{
    public int id;
    public string name;
    public string avatarId;
    public string rankId;
    public string degreeId;
    public int friendStatus;
    public int status;
    public string status_ward;
    public string title;
    public string rankName;

}
