/*
 * Deletes any prop that touches this trigger during play. Props farther than 24 units from the
 * origin are also flagged deleteSoon before Delete runs.
 */
using UnityEngine;

public class Kill : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (!Game.game.gaming)
        {
            return;
        }

        Prop prop = other.GetComponent<Prop>();
        if (prop != null)
        {
            //遠くで表示が消える前に、画面内に残ったアイテムを破棄
            if (prop.transform.position.sqrMagnitude > 24f * 24f)
            {
                prop.deleteSoon = true;
            }

            prop.collide.enabled = false;
            prop.Delete();
        }
    }
}
