/*
 * Names this GameObject in Awake from a text asset with one name per line, loading Names from
 * Resources when none is assigned. In PK mode with PlayerPKModeCount still 0, it reuses the
 * opponent name GameManager stored. Otherwise it picks a random line.
 */
using UnityEngine;

public class RandomName : MonoBehaviour
{
    public TextAsset textFile;
    string[] names;

    void Awake(){
        if(textFile == null){
            textFile = (TextAsset)Resources.Load("Names");
        }

        if (textFile != null)
        {
            // One entry per line of the text asset; empty lines and carriage returns are dropped.
            names = textFile.text.Split(new[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (GameDate.PlayerPKMode == true)
            {
                if (GameDate.PlayerPKModeCount >= 1)
                {
                    // The int overload excludes the upper bound, so any line can be chosen.
                    this.gameObject.name = names[Random.Range(0, names.Length)];
                }else
                {
                    this.gameObject.name = GameDate.CurrentPKEmenyName;
                }

            }
            else
            {
                this.gameObject.name = names[Random.Range(0, names.Length)];
            }

        }
    }
}
