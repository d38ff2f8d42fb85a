// Stand-in for the waypoint mover (SWS): walks its object from waypoint to waypoint at speed.
using System.Collections;
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public float speed = 5;
        bool moving, paused;
        int next;

        public void StartMove() { moving = true; paused = false; next = 0; }
        public void Stop() { moving = false; }
        public void Resume() { paused = false; }

        // Pauses; with seconds above 0 it resumes by itself after that long.
        public void Pause(float seconds = 0)
        {
            paused = true;
            if (seconds > 0) StartCoroutine(ResumeAfter(seconds));
        }

        IEnumerator ResumeAfter(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Resume();
        }

        void Update()
        {
            if (!moving || paused || next >= waypoints.Length) return;
            transform.position = Vector3.MoveTowards(transform.position, waypoints[next].position, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, waypoints[next].position) < 0.001f) next++;
        }
    }
}
