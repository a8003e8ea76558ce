/*
 * Persisted sound settings, with both music and effect switches on by default.
 */
namespace dscore
{
    public class GameOption : Base
	{
        public bool bgmSwitch = true;
        public bool audioEffectSwitch = true;

        public GameOption() {
        }
    }
}
