/*
 * Fills one leaderboard row for a friend. SetupFriendScore unpacks a score-entry dictionary into
 * the rank, first name and score texts. It then has GetFriendImage fetch the profile picture
 * asynchronously and swap it into the image when it arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FriendScoreUi : MonoBehaviour
{
    public GameObject UsernameText;
    public GameObject UserScoreText;
    public GameObject UserImage;
    public GameObject RankText;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetupFriendScore(int Rank,object ScoreObject)
    {
        Dictionary<string,object> ScoreObjects =(Dictionary<string,object>)ScoreObject;
        Dictionary<string,object> user = (Dictionary<string,object>)(ScoreObjects["user"]);
        string score = GraphUtil.GetScoreFromEntry(ScoreObjects).ToString ();
        // Keeps the text before the first space, so a name of "A B" shows as "A"; a name with no
        // space is kept whole.
        string username = ((string)(user["name"])).Split(' ')[0];
        Debug.Log("user_name"+username);
        RankText.GetComponent<Text>().text = Rank.ToString()+".";
        UsernameText.GetComponent<Text>().text = username;
        UserScoreText.GetComponent<Text>().text = score;

        GetFriendImage((string)user["id"]);
    }

    void GetFriendImage(string userid){
        FacebookForIdea.LoadFriendImgFromID(userid,  delegate(Texture2D pictureTexture) {
            // A null texture leaves the existing sprite and color as they were.
            if (pictureTexture != null) {
                Sprite profile1 = Sprite.Create(pictureTexture,new Rect(0,0,160,160),new Vector2(0.5f,0.5f));
                UserImage.GetComponent<Image>().sprite = profile1;
                UserImage.GetComponent<Image>().color = Color.white;
            }
        });

    }
}
