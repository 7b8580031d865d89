using UnityEngine;

/// <summary>
/// Reads the saved outfit index each frame and writes that texture into material slots 2 and 5 of
/// every renderer in render.
/// </summary>
public class OutfitManager : MonoBehaviour {
    //Script für den Charaktermeshrenerer, um die Outfitharben, je nachdem welches ausgewählt ist, zu ändern



    //Array von allen Outfittexturen
    [SerializeField]
    Texture[] outfits;
    //Welches Outfit aktuell ausgelegt ist
    [SerializeField]
    int currentOutFitNumber;
    //Renderer von dem Spielercharakter
    [SerializeField]
    Renderer[] render;


    private void Awake() {

    }

    // Start is called before the first frame update
    void Start() {
        // Applies the saved outfit before the first frame is drawn.
        CheckCurrentOutFit();
    }

    // Update is called once per frame
    void Update() {
        // Polls every frame, so an outfit saved elsewhere shows on the next frame without any
        // notification.
        CheckCurrentOutFit();
    }

    //Überprüft welches Outfit ausgewählt ist und tauscht die Texturen entsprechend aus
    void CheckCurrentOutFit() {
        //Welches Outfit ausgewählt ist
        currentOutFitNumber = PlayerPrefs.GetInt(TAGS.currentOufit);

        // A missing key reads as 0, so the first outfit is the default; values outside 0–3 leave
        // the current textures unchanged.
        switch (currentOutFitNumber) {



            case 0: {
                    //Modkleidung
                    foreach (Renderer renderer in render) {
                        // sharedMaterials edits the material itself, so every object using it
                        // changes too; each renderer needs at least six materials.
                        renderer.sharedMaterials[2].mainTexture = outfits[0];
                        renderer.sharedMaterials[5].mainTexture = outfits[0];
                    }
                }
                break;



            case 1: {
                    //Adamsoutfit
                    foreach (Renderer renderer in render) {
                        renderer.sharedMaterials[2].mainTexture = outfits[1];
                        renderer.sharedMaterials[5].mainTexture = outfits[1];
                    }
                }
                break;



            case 2: {
                    //Nachtoutfit
                    foreach (Renderer renderer in render) {
                        renderer.sharedMaterials[2].mainTexture = outfits[2];
                        renderer.sharedMaterials[5].mainTexture = outfits[2];
                    }
                }
                break;



            case 3: {
                    //Schneeweißes Nachtoutfit
                    foreach (Renderer renderer in render) {
                        // Requires outfits to hold at least four textures.
                        renderer.sharedMaterials[2].mainTexture = outfits[3];
                        renderer.sharedMaterials[5].mainTexture = outfits[3];
                    }
                }
                break;
        }
    }




}
