// Stand-in of the game's servers: the role's daily quiz: the questions answered, those answered right and the score.
namespace GameServer
{
    public partial class RoleState
    {
        public int QuizStep;
        public int QuizCorrect;
        public int QuizScore;
    }
}
