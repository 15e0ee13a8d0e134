// Stand-in for TextMeshPro, not TextMeshPro itself: a text component, as src/ uses it.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text;
    }
}
