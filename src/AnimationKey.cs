/*
 * Holds one timed entry (start, end, name and type) and turns it into a tab-separated line. The
 * start and end can be overwritten later, so a caller can rescale them in place.
 */
using System;

namespace NaviSetPull
{
    public class AnimationKey
    {
        private float start;
        private float end;
        private string name;
        private string type;

        public AnimationKey(float s, float e, string n, string t)
        {
            start = s;
            end = e;
            name = n;
            type = t;
        }

        public float getStart()
        {
            return start;
        }

        public float getEnd()
        {
            return end;
        }

        public string getName()
        {
            return name;
        }

        public string getType()
        {
            return type;
        }

        public string getFormattedData()
        {
            // Replacing commas gives a period as the decimal separator even under a culture that
            // formats 2.5 as 2,5.
            string _start = start.ToString().Replace(",", ".");
            string _end = end.ToString().Replace(",", ".");
            return _start + "\t" + _end + "\t" + name + "\t" + type;
        }

        public void setStart(float startV)
        {
            start = startV;
        }

        public void setEnd(float endV)
        {
            end = endV;
        }
    }
}
