/*
 * Plain navi data holders: NaviData keeps typed pose, face and a loaded clip; NaviDataPack keeps
 * raw ids and an asset name.
 */
using UnityEngine;

public class NaviData
{
    public int countryID;
    public string text;
    public AppConfig.NAVI_POSE_TYPE poseID;
    public AppConfig.NAVI_FACE_TYPE faceID;
    public AudioClip clipVoice;
}

public class NaviDataPack
{
    public int countryId;
    public int poseId;
    public int faceId;
    public string message;
    public string voiceAsset;
}
