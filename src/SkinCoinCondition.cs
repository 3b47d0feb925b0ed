/*
 * Copies the Coins string set in the Inspector into the Text label once at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class SkinCoinCondition : MonoBehaviour
{
    public string Coins;
    public Text TextObj;

    // Use this for initialization
    void Start()
    {

        TextObj.text = Coins;

    }

   
}
