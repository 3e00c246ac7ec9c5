/*
 * Writes the tutorial help texts in the device language, read from Application.systemLanguage.
 * Thirteen languages have their own strings, and every other language falls through to the English
 * default. Only the English and Japanese sets carry rich-text color tags.
 */
using UnityEngine;

public class Language : MonoBehaviour
{
    public static Language language;

    void Awake()
    {
        language = this;
    }

    /// <summary>
    /// Writes straight into UI.ui text fields, so it must run after UI's Awake; Main.Start calls it
    /// during startup. Every branch sets helpText1, 2, 3, 5 and 6, and none touches helpText4,
    /// which keeps whatever text the scene gives it.
    /// </summary>
    public void Init()
    {
        // Branches are tested top to bottom and the first match wins, so each language value must
        // appear in only one condition.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            // Japanese wraps the hero, block and water words in the same color tags as the English
            // default.
            UI.ui.helpText1.text = "１．タップして<color=#83bb34>ヒーロー</color>の方向を変えろ！";
            UI.ui.helpText2.text = "２．<color=#ff4551>ブロック</color>を避けろ！";
            UI.ui.helpText3.text = "３．無敵になるために<color=#0075FF>水</color>を取れ！";
            UI.ui.helpText5.text = "これはとても難しい。";
            UI.ui.helpText6.text = "これは簡単。";
        }
        else if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            // Portuguese through Russian use plain strings without color tags, so all of their
            // text shows in the text component's own color.
            UI.ui.helpText1.text = "1. Toque para alterar a direção de herói!";
            UI.ui.helpText2.text = "2. Evite blocos vermelhos!";
            UI.ui.helpText3.text = "3. Obter água para ser invencível!";
            UI.ui.helpText5.text = "Isto é muito difícil.";
            UI.ui.helpText6.text = "Isso é facil.";
        }
        else if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            UI.ui.helpText1.text = "1. Bấm để thay đổi hướng của Anh hùng!";
            UI.ui.helpText2.text = "2. Tránh các khối màu đỏ!";
            UI.ui.helpText3.text = "3. Lấy nước là bất khả chiến bại!";
            UI.ui.helpText5.text = "Điều này là rất khó khăn.";
            UI.ui.helpText6.text = "Điều này là dễ dàng.";
        }
        else if (Application.systemLanguage == SystemLanguage.Turkish)
        {
            UI.ui.helpText1.text = "1. Kahramanın yönünü değiştirmek için dokunun!";
            UI.ui.helpText2.text = "2. Kırmızı blokları kaçının!";
            UI.ui.helpText3.text = "3. Yenilmez olmaya su getir!";
            UI.ui.helpText5.text = "Bu çok zordur.";
            UI.ui.helpText6.text = "Bu kolay.";
        }
        else if (Application.systemLanguage == SystemLanguage.Romanian)
        {
            UI.ui.helpText1.text = "1. Apăsați pentru a schimba directia Hero lui!";
            UI.ui.helpText2.text = "2. Evitați blocuri de culoare roșie!";
            UI.ui.helpText3.text = "3. Obține apă pentru a fi invincibil!";
            UI.ui.helpText5.text = "Acest lucru este foarte dificil.";
            UI.ui.helpText6.text = "Acest lucru este ușor.";
        }
        else if (Application.systemLanguage == SystemLanguage.Italian)
        {
            UI.ui.helpText1.text = "1. Toccare per cambiare la direzione di eroe!";
            UI.ui.helpText2.text = "2. Evitare blocchi rossi!";
            UI.ui.helpText3.text = "3. Ottenere l'acqua per essere invincibile!";
            UI.ui.helpText5.text = "Questo è molto difficile.";
            UI.ui.helpText6.text = "Questo è facile.";
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese)
        {
            UI.ui.helpText1.text = "1.点击改变英雄的方向！";
            UI.ui.helpText2.text = "2.避免红色块！";
            UI.ui.helpText3.text = "3.找水才能立于不败之地！";
            UI.ui.helpText5.text = "这是非常困难的。";
            UI.ui.helpText6.text = "这是容易的。";
        }
        else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            UI.ui.helpText1.text = "1.點擊更改英雄的方向！";
            UI.ui.helpText2.text = "2.避免紅色塊！";
            UI.ui.helpText3.text = "3.獲取水才能立於不敗之地！";
            UI.ui.helpText5.text = "這是非常困難的。";
            UI.ui.helpText6.text = "這是容易的。";
        }
        else if (Application.systemLanguage == SystemLanguage.Korean)
        {
            UI.ui.helpText1.text = "1.영웅의 방향을 변경하려면 탭!";
            UI.ui.helpText2.text = "2.빨간색 블록을 피하십시오!";
            UI.ui.helpText3.text = "3.무적이 될 물을 얻으십시오!";
            UI.ui.helpText5.text = "이는 매우 어렵다.";
            UI.ui.helpText6.text = "이 쉽다.";
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            UI.ui.helpText1.text = "1. Appuyez sur pour changer la direction de Hero!";
            UI.ui.helpText2.text = "2. Évitez les blocs rouges!";
            UI.ui.helpText3.text = "3. Obtenez de l'eau pour être invincible!";
            UI.ui.helpText5.text = "Ceci est très difficile.";
            UI.ui.helpText6.text = "C'est facile.";
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            UI.ui.helpText1.text = "1. Toque para cambiar la dirección del héroe!";
            UI.ui.helpText2.text = "2. Evite bloques rojos!";
            UI.ui.helpText3.text = "3. Obtener agua para ser invencible!";
            UI.ui.helpText5.text = "Esto es muy difícil.";
            UI.ui.helpText6.text = "Esto es fácil.";
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            UI.ui.helpText1.text = "1. Tippen Sie, um Helden Richtung zu ändern!";
            UI.ui.helpText2.text = "2. Vermeiden Sie rote Blöcke!";
            UI.ui.helpText3.text = "3. Holen Wasser unbesiegbar zu sein!";
            UI.ui.helpText5.text = "Dies ist sehr schwierig.";
            UI.ui.helpText6.text = "Das ist einfach.";
        }
        else if (Application.systemLanguage == SystemLanguage.Russian)
        {
            UI.ui.helpText1.text = "1. Нажмите, чтобы изменить направление героя!";
            UI.ui.helpText2.text = "2. Избегайте красных блоков!";
            UI.ui.helpText3.text = "3. Получить воду, чтобы быть непобедимыми!";
            UI.ui.helpText5.text = "Это очень трудно.";
            UI.ui.helpText6.text = "Это легко.";
        }
        else
        {
            //Default(English)
            UI.ui.helpText1.text = "1. Tap to change <color=#83bb34>Hero's</color> direction!";
            // The color tags display as colors only while rich text is enabled on these text
            // components; otherwise the tags show literally.
            UI.ui.helpText2.text = "2. Avoid <color=#ff4551>red blocks</color>!";
            UI.ui.helpText3.text = "3. Get <color=#0075FF>water</color> to be invincible!";
            // In every branch, helpText5 and helpText6 hold the "very difficult" and "easy"
            // labels.
            UI.ui.helpText5.text = "This is very difficult.";
            UI.ui.helpText6.text = "This is easy.";
        }
    }
}
