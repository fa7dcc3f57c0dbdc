// Stand-in for the outline effect: an outline part that is on or off and has a colour index.
using UnityEngine;

namespace cakeslice {

    public class Outline : MonoBehaviour {
        public int color;
    }
}
