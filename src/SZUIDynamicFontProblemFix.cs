using UnityEngine;


public class SZUIDynamicFontProblemFix : MonoBehaviour 
{
    // If you want to use Chinese, you should choose a font that includes 中文 (Simplified Chinese)  
    public Font font;
    
    // You should put the 3500 common Chinese characters into it
    public TextAsset text;
 
    static SZUIDynamicFontProblemFix inst;
    
    static bool isFixed = false;
    
    static SZUIDynamicFontProblemFix Inst
    {
        get
        {
            if (inst == null)
            {
                GameObject go = new GameObject(typeof(SZUIDynamicFontProblemFix).Name);
                inst = go.AddComponent<SZUIDynamicFontProblemFix> ();
            }
            return inst;
        }
    }
    
    // Add SZUIDynamicFontProblemFix to the First Scene
    private void Awake()
    {
        if (inst == null) {
            inst = this;
        }
        // Any later copy destroys itself, so characters are only requested once per run.
        if (inst != null && inst != this) {

            Destroy (gameObject);
            return;
        }
        DynamicFontProblemFix ();
    }
 
    public static void DynamicFontProblemFix()
    { 
        // The static flag survives scene loads, so repeat calls do nothing.
        if (!isFixed)
        {
            isFixed = true;
            // Adds every character from the text asset to the font texture in advance; through
            // Inst, a call before any Awake creates an object whose font and text are unset.
            Inst.font.RequestCharactersInTexture(Inst.text.text);
        }
    }
}
