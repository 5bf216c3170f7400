/*
 * At Awake, generates TotalSolutions random codes of four values from 0 to 100, never reusing a
 * value within the same category. GetSolutionText formats a code for other screens to reveal.
 * ValidateSolution compares four sliders against the unsolved codes and marks the first match.
 * Each match raises a counter that picks a message, and the third rewires the return button to
 * reload the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SolutionController : MonoBehaviour
{
    public int SolutionsSolved = 0;
    public int TotalSolutions = 3;

    public List<Solution> solutions = new List<Solution>();
    public List<bool> solvedSolutions = new List<bool>();

    public Slider _audio;
    public Slider _video;
    public Slider _fov;
    public Slider _dificulty;
    public Button _return;

    private List<int> usedAudios = new List<int>();
    private List<int> usedVideos = new List<int>();
    private List<int> usedFovs= new List<int>();
    private List<int> usedDificultis = new List<int>();

    private MessageSystem ms;

    [System.Serializable]
    public struct Solution
    {
        public int audio;
        public int video;
        public int fov;
        public int dificulty;

        public Solution(int a, int v, int f, int d)
        {
            audio = a;
            video = v;
            fov = f;
            dificulty = d;
        }
    }

    private void Awake()
    {
        GenerateSolutions();
        ms = FindObjectOfType<MessageSystem>();
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void GenerateSolutions()
    {
        for (int i = 0; i < TotalSolutions; i++)
        {
            int audio = Random.Range(0, 101);
            int video = Random.Range(0, 101);
            int fov = Random.Range(0, 101);
            int dificulty = Random.Range(0, 101);

            // Each value is redrawn until unused in its category, so no two solutions share an
            // audio value, and likewise for the others; a free value exists while TotalSolutions
            // stays at most 101.
            while (usedAudios.Contains(audio))
                audio = Random.Range(0, 101);
            while (usedVideos.Contains(video))
                video = Random.Range(0, 101);
            while (usedFovs.Contains(fov))
                fov = Random.Range(0, 101);
            while (usedDificultis.Contains(dificulty))
                dificulty = Random.Range(0, 101);

            usedAudios.Add(audio);
            usedVideos.Add(video);
            usedFovs.Add(fov);
            usedDificultis.Add(dificulty);

            var solution = new Solution(audio, video, fov, dificulty);

            solutions.Add(solution);
            solvedSolutions.Add(false);
        }
    }

    public string GetSolutionText(int index)
    {
        var sol = solutions[index];

        // Audio 5, video 12, fov 40 and dificulty 99 give "A5-V12-F40-D99".
        return "A" + sol.audio + "-V" + sol.video + "-F" + sol.fov + "-D" + sol.dificulty;
    }

    public void ValidateSolution()
    {
        for (int i = 0; i < TotalSolutions; i++)
        {
            var sol = solutions[i];

            // The int fields are compared with float slider values, so a match needs each slider
            // exactly on the whole number; solved codes are skipped so none counts twice.
            if (!solvedSolutions[i] && sol.audio == _audio.value && sol.video == _video.value
                && sol.fov == _fov.value && sol.dificulty == _dificulty.value)
            { 
                SolutionEntered(i);
                solvedSolutions[i] = true;

                // At most one solution is accepted per call.
                break;
            }
        }
    }

    public void SolutionEntered(int index)
    {
        SolutionsSolved++;

        // The message follows how many codes are solved, not which index was solved.
        switch (SolutionsSolved)
        { 
            case 1:
                ms.ShowMessageDefault("First Solution Entered. Keep Going!");
                break;
            case 2:
                ms.ShowMessageDefault("Second Solution Entered. Just one more!");
                break;
            case 3:
                ms.ShowMessageDefault("Final Solution Entered. The Menu has been fixed!");
                // Removing the listeners first leaves the return button doing only the reload.
                _return.onClick.RemoveAllListeners();
                _return.onClick.AddListener(ResetTheGame);
                break;
        }
    }

    public void ResetTheGame()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
