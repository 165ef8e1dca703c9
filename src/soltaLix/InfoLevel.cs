/*
 * Serializable records that pair a name with two scores, where scorePlatform always returns
 * scoreDefault.
 */
using System;
using UnityEngine;

namespace soltaLix {
    [Serializable]
	public class InfoQuality {
        public string name;
        public ScoreQuality scoreQuality;
    }

    [Serializable]
    public class ScoreQuality {
        public float scoreIOS;
        public float scoreDefault;
        public float scorePlatform {
            get { return scoreDefault; }
        }
    }
}
