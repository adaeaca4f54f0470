using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using EasyStorage;



namespace Flycatcher
{
    /// <summary>
    /// this class holds variables that need to be accessed, and methods that need to be called from various different levels.
    /// by putting them in a seperate class we can call them from each class as necessary
    /// </summary>
    public class Global
    {
        //file names so we can easily access them
        public static string fileName_awards = "FlyCatcher_Scores";
        /// <summary>
        /// Name of the storage container that holds the save files.
        /// </summary>
        public static string containerName = "YourGame_Save";

        //Icurrent game state  of the game, used to change states/screens
        public GameState gameState;

        //######################################################################

        //variables and game objects used for game audio

        //the object that stores the main audio engine, the sounds loaded through code and game variables changed through code
        public AudioEngine audioEngine;

        //store of the sounds created in the same action script file, contains the sounds
        public SoundBank soundBank;

        //store of the sounds imported as wav files, but not changed through code
        public WaveBank waveBank;

        //cue of all the music playing in the background depending on the sate of the game. array so it can store multiple cues at once.
        public Cue[] musicCue;

        //cue for the light sound on the splash screen
        public Cue splashCue;

        //cue for various sound effects played throughout the game
        public Cue splatCue;
        /// <summary>
        /// Every sound-effect cue is created again by its Play method, because an XACT cue plays
        /// only once. These fields hold the most recent instance.
        /// </summary>
        public Cue cheerCue;
        public Cue thudCue;
        public Cue deadCue;
        public Cue jumpCue;
        public Cue cancelCue;
        public Cue buzzCue;

        //######################################################################

        //save device for the game score system
        public static IAsyncSaveDevice SaveDevice;

        //file location for the options file
        public string fileName_options;

        //various user selectable veriables controlling the sound and display
        public int musicVolume = 50;
        public int soundVolume = 50;
        /// <summary>
        /// Sent to the cues as the CurrentGameSpeed variable and kept within 0 to 100 before use.
        /// </summary>
        public int musicPitch = 1;

        //the current level being played or currently in the level menu
        public int levelNum = 1;

        //the highest level the player has unlocked
        public int highestLevel = 1;

        //arrays to store the leaderboard/scoreboard scores loaded from a file
        public int[] levelScores;
        /// <summary>
        /// Each score in levelScores is paired with the value GenerateScoreCheck gives for it, and
        /// CheckScores compares the two.
        /// </summary>
        public int[] levelScoresCheck;
        public int[] highScores;

        //variable to store the players current collected score, as well as the check for it
        public int totalScore;
        public int totalScoreCheck;

        //bool to store if the player has found each sign
        public bool[] signRead;

        //store for the signs that will be contained in the game, generated in GenerateSignPosts
        public Signpost[] signPosts;

        //store for the user input for high score names. should be enough to store every combination of high scores
        public string[] userNames;

        //constructor
        public Global()
        {
            //create all the signposts
            signRead = new bool[25];
            // There are 25 signs. This count must match the 5 by 5 gallery and the bound of 24
            // used in Menu.ChangeSign.
            signPosts = new Signpost[25];


            //generate the signpost strings
            GenerateSignPosts();


            //storage for the players savefile
            levelScores = new int[60];
            // There is one slot per level, 60 in all; each score starts at 0 with the check of 0.
            levelScoresCheck = new int[60];
            for (int i = 0; i < 60; i++)
            {
                levelScores[i] = 0;
                levelScoresCheck[i] = GenerateScoreCheck(0);
            }
            totalScoreCheck = GenerateScoreCheck(totalScore);

            // userNames and highScores are parallel arrays of 610 entries. Names default to "_".
            userNames = new string[610];
            for (int i = 0; i < 610; i++)
            {
                userNames[i] = "_";
            }


            highScores = new int[610];
            for (int i = 0; i < 610; i++)
            {
                highScores[i] = 0;
            }


            //load the audio content
            LoadAudioContent();
        }

        #region Audio Methods

        /// <summary>
        /// load the audio content as a variable, sotred in a different place 
        /// </summary>
        private void LoadAudioContent()
        {
            //content file containing the audio engine settings
            audioEngine = new AudioEngine("Content\\Audio\\flyCatcherAudio.xgs");

            //wavebank for the recorede samples
            waveBank = new WaveBank(audioEngine, "Content\\Audio\\Wave Bank.xwb");

            //soundbank for the generated sounds
            soundBank = new SoundBank(audioEngine, "Content\\Audio\\Sound Bank.xsb");

            //load the background music
            musicCue = new Cue[3];

            // These cues are created here so that UpdateMusic and the pause-menu resume have
            // objects to work on before PlayMusic runs.
            musicCue[0] = soundBank.GetCue("Music1");
            musicCue[1] = soundBank.GetCue("Music2");
            musicCue[2] = soundBank.GetCue("Music3");


            //load the cheer sfx
            cheerCue = soundBank.GetCue("Cheer");

            //load the splash sfx
            splashCue = soundBank.GetCue("Light");

            //load the splat sfx
            splatCue = soundBank.GetCue("Splat");

            //load the jump sfx
            jumpCue = soundBank.GetCue("Jump");

            //load the dead sfx
            deadCue = soundBank.GetCue("Dead");

            //load the thud sfx
            thudCue = soundBank.GetCue("Thud");

            //load the cancel sfx
            cancelCue = soundBank.GetCue("Cancel");

            //load the hornet buzz sfx
            buzzCue = soundBank.GetCue("Buzz");

        }

        /// <summary>
        /// method to update the volume, and other parameters relating to the background music
        /// </summary>
        public void UpdateMusic()
        {

            //keep the music pitch under 100 so cues dont cut off
            musicPitch = (int)MathHelper.Clamp(musicPitch, 0f, 100f);


            //update the music sliders
            for (int i = 0; i < 3; i++)
            {
                // Only the cues in musicCue are updated. Once PlayMusic replaces them, the new
                // instances are the ones that get changed.
                musicCue[i].SetVariable("CurrentGameSpeed", musicPitch);
                musicCue[i].SetVariable("Volume", musicVolume);
            }

            //keep the music pitch under 100 so cues dont cut off
            musicPitch = (int)MathHelper.Clamp(musicPitch, 0f, 100f);


            //update soudn effect sliders
            cheerCue.SetVariable("CurrentGameSpeed", musicPitch);
            cheerCue.SetVariable("Volume", soundVolume);

            // The splash sound follows the music volume, not the sound-effect volume.
            splashCue.SetVariable("Volume", musicVolume);

            splatCue.SetVariable("Volume", soundVolume);
            splatCue.SetVariable("CurrentGameSpeed", musicPitch);

            deadCue.SetVariable("Volume", soundVolume);

            jumpCue.SetVariable("Volume", soundVolume);
            jumpCue.SetVariable("CurrentGameSpeed", musicPitch);

            thudCue.SetVariable("Volume", soundVolume);

            cancelCue.SetVariable("Volume", soundVolume);
        }

        /// <summary>
        /// method to update hornet sound depending on its distance from face
        /// </summary>
        /// <param name="hornetDistance"></param>
        public void UpdateHornet(float hornetDistance)
        {
            // With hornetDistance in the same units the caller uses, each 25 units of distance
            // lowers the volume by 1. For example, volume 50 at distance 500 gives 50 - 20 = 30,
            // and the result is kept within 0 to 100.
            musicPitch = (int)MathHelper.Clamp(musicPitch, 0f, 100f);

            buzzCue.SetVariable("CurrentGameSpeed", musicPitch);
            buzzCue.SetVariable("Volume", MathHelper.Clamp(soundVolume - hornetDistance / 25f, 0f, 100f));
        }

        /// <summary>
        /// method to play the splash slgith cue
        /// </summary>
        public void PlaySplash()
        {
            // A fresh cue is made for every play, because a cue that has played cannot play again.
            splashCue = soundBank.GetCue("Light");
            splashCue.SetVariable("Volume", musicVolume);
            splashCue.Play();
        }

        /// <summary>
        /// method to play the background music
        /// </summary>
        public void PlayMusic()
        {
            //create a new instance of the cues
            musicCue[0] = soundBank.GetCue("Music1");
            musicCue[1] = soundBank.GetCue("Music2");
            musicCue[2] = soundBank.GetCue("Music3");

            //play the correct background music depending on the level
            if (levelNum % 5 == 0)
            {
                // The modulo 5 test runs first, so a level that is a multiple of both 5 and 7
                // plays Music2. For example, level 35 plays Music2, level 14 plays Music3 and
                // level 3 plays Music1.
                musicCue[1].Play();
                musicCue[1].SetVariable("CurrentGameSpeed", musicPitch);
                musicCue[1].SetVariable("Volume", musicVolume);
            }
            else if (levelNum % 7 == 0)
            {
                musicCue[2].Play();
                musicCue[2].SetVariable("CurrentGameSpeed", musicPitch);
                musicCue[2].SetVariable("Volume", musicVolume);
            }
            else
            {
                musicCue[0].Play();
                musicCue[0].SetVariable("CurrentGameSpeed", musicPitch);
                musicCue[0].SetVariable("Volume", musicVolume);
            }
        }

        /// <summary>
        /// method to play cheer sound effect
        /// </summary>
        public void PlayCheers(int i)
        {
            // Each pass creates and plays its own cue, so i cheers play on top of each other. An i
            // of 0 or less plays nothing.
            for (int cheerCount = 0; cheerCount < i; cheerCount++)
            {
                //create new instances
                cheerCue = soundBank.GetCue("Cheer");

                //play the cheer effect
                cheerCue.SetVariable("CurrentGameSpeed", musicPitch);
                cheerCue.SetVariable("Volume", soundVolume);
                cheerCue.Play();
            }
        }

        /// <summary>
        /// method to play a quiet cheer sound effect
        /// </summary>
        public void PlayQuietCheers()
        {
            cheerCue = soundBank.GetCue("Cheer");

            cheerCue.SetVariable("CurrentGameSpeed", musicPitch);
            // This uses integer division. A volume of 50 gives (50 - 10) / 2 = 20, and a volume
            // below 10 gives 0.
            cheerCue.SetVariable("Volume", MathHelper.Clamp((soundVolume - 10) / 2, 0, 100));
            cheerCue.Play();
        }

        /// <summary>
        /// method to play splat effect
        /// </summary>
        public void PlaySplat()
        {

            //create new instances
            splatCue = soundBank.GetCue("Splat");

            //set speed and volume
            splatCue.SetVariable("CurrentGameSpeed", musicPitch);
            splatCue.SetVariable("Volume", soundVolume);

            //play the splat effect
            splatCue.Play();
        }

        /// <summary>
        /// method to play jump effect
        /// </summary>
        public void PlayJump()
        {
            //create new instances
            jumpCue = soundBank.GetCue("Jump");

            jumpCue.SetVariable("CurrentGameSpeed", musicPitch);
            jumpCue.SetVariable("Volume", soundVolume);

            jumpCue.Play();
        }

        /// <summary>
        /// method to play buzz effect
        /// </summary>
        public void PlayBuzz(float hornetDistance)
        {
            buzzCue = soundBank.GetCue("Buzz");
            buzzCue.SetVariable("CurrentGameSpeed", musicPitch);
            buzzCue.SetVariable("Volume", MathHelper.Clamp(soundVolume - hornetDistance / 25f, 0f, 100f));
            buzzCue.Play();
        }

        /// <summary>
        /// method to play thud effect
        /// </summary>
        public void PlayThud()
        {
            thudCue = soundBank.GetCue("Thud");
            thudCue.SetVariable("Volume", soundVolume);
            thudCue.Play();
        }

        /// <summary>
        /// method to play dead effect
        /// </summary>
        public void PlayDead()
        {
            deadCue = soundBank.GetCue("Dead");
            deadCue.SetVariable("Volume", soundVolume);
            deadCue.Play();
        }

        /// <summary>
        /// method to play cancel effect
        /// </summary>
        public void PlayCancel()
        {
            cancelCue = soundBank.GetCue("Cancel");
            cancelCue.SetVariable("Volume", soundVolume);
            cancelCue.Play();
        }

        /// <summary>
        /// method to stop the hornet buzzing
        /// </summary>
        public void StopBuzz()
        {
            // The current buzz is stopped at once, and a new cue is made so the next play starts
            // from a cue that has not been played.
            if (!buzzCue.IsStopped)
                buzzCue.Stop(AudioStopOptions.Immediate);

            buzzCue = soundBank.GetCue("Buzz");
        }

        #endregion

        #region Signpost Methods

        /// <summary>
        /// method to generate all the game signposts
        /// </summary>
        private void GenerateSignPosts()
        {
            //0-5:gems
            for (int i = 0; i < 6; i++)
            {
                // Each Signpost takes its type, its index within that type, and its overall slot
                // from 0 to 24.
                signPosts[i] = new Signpost(SignTypeA.controls, i, i);
            }

            //6-7:fly
            signPosts[6] = new Signpost(SignTypeA.fly, 0, 6);

            signPosts[7] = new Signpost(SignTypeA.fly, 1, 7);

            //8-12:terrain
            for (int i = 8; i < 13; i++)
            {
                signPosts[i] = new Signpost(SignTypeA.terrain, i - 8, i);
            }

            //13:beetle
            signPosts[13] = new Signpost(SignTypeA.beetles, 0, 13);

            //14:wasp
            signPosts[14] = new Signpost(SignTypeA.wasps, 0, 14);

            //15:firelfies
            signPosts[15] = new Signpost(SignTypeA.fireflies, 0, 15);

            //16:hornet
            signPosts[16] = new Signpost(SignTypeA.hornets, 0, 16);

            //17-24:easter eggs
            for (int i = 17; i < 25; i++)
            {
                signPosts[i] = new Signpost(SignTypeA.secrets, i - 17, i);
            }

            //generate the screen values for where the signs will go

            int signCol = 0;
            int signRow = 0;
            for (int i = 0; i < 25; i++)
            {

                // Sign i is drawn at column i % 5 and row i / 5 in 80-pixel squares spaced 120
                // across and 80 down. For example, sign 7 sits at column 2, row 1, so x = 340 +
                // 240 = 580 and y = 160 + 80 = 240.
                signPosts[i].menuPos = new Rectangle(340 + (120 * signCol), 160 + (80 * signRow), 80, 80);

                signCol++;
                if (signCol == 5)
                {
                    signCol = 0;
                    signRow++;
                }
            }
        }
        #endregion

        #region Score Methods

        /// <summary>
        /// method to check if a score has been manually changed
        /// </summary>
        /// <param name="scoreCheck"></param>
        /// <returns></returns>
        public bool CheckScores(int scoreNum, int scoreCheck)
        {
            // The check adds the character codes of the decimal text and then the number of
            // characters. For example, 120 gives 49 + 50 + 48 + 3 = 150. A minus sign counts as a
            // character too. This must give exactly the same result as GenerateScoreCheck.
            string stringNum = scoreNum.ToString();

            char[] charArray = stringNum.ToCharArray();
            int sum = 0;
            foreach (char c in charArray)
                sum += c;
            sum += charArray.Length;

            if (sum == scoreCheck)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// method to generate a score check for an inputted score
        /// </summary>
        /// <param name="scorenum"></param>
        /// <returns></returns>
        public int GenerateScoreCheck(int scorenum)
        {
            // This uses the same formula as CheckScores. A change to one must be made in both, or
            // stored scores will fail the check.
            string stringNum = scorenum.ToString();

            char[] charArray = stringNum.ToCharArray();
            int sum = 0;
            foreach (char c in charArray)
                sum += c;
            sum += charArray.Length;

            return sum;
        }

        #endregion
    }
}
