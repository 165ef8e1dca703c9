/*
 * Chooses one of several camera mounts. Setup detaches the unparent transforms and restores the
 * saved index. Change wraps the index over point, saves it, and reparents pivotCamera onto that
 * point with a reset local transform. It then publishes the index under "CameraOnSnap" and shows
 * only the matching refPoint.
 */
namespace soltaLix.xProject {
    using UnityEngine;

    public class MnCamera : Singleton<MnCamera> {
        public Transform pivotCamera;
        public Transform[] point;
        public Transform[] unparent;
        public GameObject[] refPoint;
        [HideInInspector]
        public byte indexCurrent;

        public void Setup() {
            for (int i = 0; i < unparent.Length; i++) {
                unparent[i].SetParent(null);
            }

            indexCurrent = MnSave.ins.settings.Camera;
            Change(indexCurrent);
        }

        private void Snap() {
            // The pivot becomes a child of the point, so it follows that point; Reset then places
            // it at the point's origin.
            pivotCamera.SetParent(point[indexCurrent]);
            ExtTransform.Reset(pivotCamera);

            OnStringByte.dictionary.dictionary["CameraOnSnap"].Set(indexCurrent);
        }

        private void SetupRefPoint() {
            for (int i = 0; i < refPoint.Length; i++) {
                if (refPoint[i] != null)
                    refPoint[i].SetActive(false);
            }

            // refPoint may be shorter than point; an index past its end leaves every marker
            // hidden.
            if (refPoint.Length <= indexCurrent)
                return;
            if (refPoint[indexCurrent] != null)
                refPoint[indexCurrent].SetActive(true);
        }

        public void Next() {
            Change(indexCurrent + 1);
        }

        public void Change(int indexNext) {
            // Repeat wraps the index, so with three points Next from 2 gives 3, which becomes 0.
            indexCurrent = (byte)Mathf.Repeat(indexNext, point.Length);
            MnSave.ins.settings.Camera = indexCurrent;

            Snap();
            SetupRefPoint();
        }
    }
}
