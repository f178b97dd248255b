/*
 * Drives the matching game through Play's scripted steps (click, wait, key, frames) and checks
 * where cards lie, which texture each shows, which clip was last played, the game's counts and the
 * scene that follows. Cards are numbered from 1 in the order All(Card) returns them. Type turns
 * that number into a row and column of the grid and asks MainGameCanvas for the card's kind, so
 * pairs are found without turning cards over.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchingTests : Play
{
	const string Card = "MatchingGameButton(Clone)";

	MainGameCanvas Game { get { return Get<MainGameCanvas>("MainGameCanvas"); } }

	// Loads the matching game (easy, 2 rows of 3) and waits until every card is dealt.
	void Deal()
	{
		Load("MatchingGame");
		Run("wait 2");
	}

	MainGameCanvas.SCard.ECardType Type(int card)
	{
		// The column count follows from the board size: 6 cards give 3, 12 give 4, anything else
		// 5. Card 5 of 6 lies at row 4/3 = 1, column 4%3 = 1.
		int columns = All(Card).Length == 6 ? 3 : All(Card).Length == 12 ? 4 : 5;
		return Game.GetCardTypeForIndex((card - 1) / columns, (card - 1) % columns);
	}

	// The cards, from 1, of a pair and a card of another kind.
	int[] PairAndOther()
	{
		// Searches cards 2 to 6 only, which is enough on the easy board of 6, where each of three
		// kinds appears twice; First throws if no such card is there.
		int other = Enumerable.Range(2, 5).First(c => Type(c) != Type(1));
		return new[] { 1, Enumerable.Range(2, 5).First(c => Type(c) == Type(1)), other };
	}

	static string Shown(int card)
	{
		// The tests read the texture name Face as a card lying face down and a name beginning
		// MatchingGame as a turned card.
		return All(Card)[card - 1].GetComponent<RawImage>().texture.name;
	}

	static Vector3 Place(int card)
	{
		return All(Card)[card - 1].transform.position;
	}

	static string Played()
	{
		return Get<AudioSource>("MainGameCanvas").played.name;
	}

	[Fact]
	public void CardsAreDealtOneEveryFifthOfASecondWithTheDealSoundAndAnswerOnlyOnceAllAreDealt()
	{
		Load("MatchingGame");
		Assert.Equal(6, All(Card).Length);
		Assert.NotEqual(new Vector3(528, 710, 0), Place(1));

		Run("wait 0.25");
		Assert.Equal(new Vector3(528, 710, 0), Place(1));
		Assert.Equal(-2000, Place(3).x);
		Assert.Equal("DealAudio", Played());
		Run("click " + Card + " 1", "wait 0.6");
		Assert.Equal("Face", Shown(1));

		Run("wait 0.6");
		Assert.Equal(new Vector3(1416, 371, 0), Place(6));
		Run("click " + Card + " 1", "wait 0.6");
		Assert.StartsWith("MatchingGame", Shown(1));
	}

	[Fact]
	public void AMatchingPairShowsItsAnimalForASecondThenSlidesAwayWithTheMatchSound()
	{
		Deal();
		int[] cards = PairAndOther();

		Run("click " + Card + " " + cards[0], "wait 0.6");
		// MatchingGame has 12 letters, so this holds exactly when the texture name begins with
		// MatchingGame; the sound played is that name plus Audio.
		Assert.Equal("MatchingGame" + Shown(cards[0]).Substring(12), Shown(cards[0]));
		Assert.Equal(Shown(cards[0]) + "Audio", Played());

		Run("click " + Card + " " + cards[1], "wait 1");
		Assert.Equal(Shown(cards[0]), Shown(cards[1]));
		Assert.NotEqual(3000, Place(cards[1]).x);

		Run("wait 0.6");
		Assert.Equal(new Vector3(3000, 0, 0), Place(cards[0]));
		Assert.Equal(new Vector3(3000, 0, 0), Place(cards[1]));
		Assert.Equal("MatchCorrectAudio", Played());
	}

	[Fact]
	public void AMismatchTurnsBothBackWithTheWrongSoundAndTheyCanBeChosenAgain()
	{
		Deal();
		int[] cards = PairAndOther();

		// The other card is still turned 0.4 s after its click; the wrong sound comes by 1.1 s and
		// both are face down by 1.6 s.
		Run("click " + Card + " " + cards[0], "wait 0.6", "click " + Card + " " + cards[2], "wait 0.4");
		Assert.NotEqual("Face", Shown(cards[2]));

		Run("wait 0.7");
		Assert.Equal("MatchWrongAudio", Played());
		Run("wait 0.5");
		Assert.Equal("Face", Shown(cards[0]));
		Assert.Equal("Face", Shown(cards[2]));

		Run("click " + Card + " " + cards[2], "wait 0.6");
		Assert.NotEqual("Face", Shown(cards[2]));
	}

	[Fact]
	public void ClicksWhileCardsTurnOnTheOpenCardOrOnAMatchedCardChangeNothing()
	{
		Deal();
		int[] cards = PairAndOther();

		// The second click comes while the first card is still turning, so it is ignored; clicking
		// the open card again adds no attempt.
		Run("click " + Card + " " + cards[0], "click " + Card + " " + cards[2], "wait 0.6");
		Assert.Equal("Face", Shown(cards[2]));
		Run("click " + Card + " " + cards[0], "wait 0.6");
		Assert.Equal(0, Game.GetTotalAttempts());

		Run("click " + Card + " " + cards[1], "wait 2");
		Run("click " + Card + " " + cards[0], "wait 0.6", "click " + Card + " " + cards[1], "wait 0.6");
		Assert.Equal(1, Game.GetTotalAttempts());
		Run("click " + Card + " " + cards[2], "wait 0.6");
		Assert.Equal(1, Game.GetTotalAttempts());
		Assert.NotEqual("Face", Shown(cards[2]));
	}

	// Two misses, then the three pairs: 5 attempts, 2 misses, 60% accuracy.
	[Fact]
	public void TheLastPairShowsTheResultsFromTheGamesCountsWithTheCompleteSoundAndNoBanner()
	{
		Deal();
		int[] cards = PairAndOther();
		// Two mismatches, one in each order, give the 2 misses the results must show.
		Run("click " + Card + " " + cards[0], "wait 0.6", "click " + Card + " " + cards[2], "wait 1.6");
		Run("click " + Card + " " + cards[2], "wait 0.6", "click " + Card + " " + cards[0], "wait 1.6");
		Forget();
		foreach (int first in Enumerable.Range(1, 6))
		{
			// Looks for a partner among later cards only, so each pair is played once; with kinds
			// A B A C B C, cards 1, 2 and 4 find 3, 5 and 6, and the 0 from FirstOrDefault skips
			// the rest.
			int second = Enumerable.Range(first + 1, 6 - first).FirstOrDefault(c => Type(c) == Type(first));
			if (second != 0)
				Run("click " + Card + " " + first, "wait 0.6", "click " + Card + " " + second, "wait 2.5");
		}

		Assert.NotNull(Find("SuccessCanvas"));
		Assert.Equal("3", Get<Text>("TextPairs").text);
		Assert.Equal("5", Get<Text>("TextAttempts").text);
		Assert.Equal("2", Get<Text>("TextMisses").text);
		// 3 pairs over 5 attempts give 0.6, shown as 60.00%.
		Assert.Equal("60.00%", Get<Text>("TextAccuracy").text);
		float time = Game.GetTotalTime();
		Assert.InRange(time, 10, 20);
		// The clock is truncated to whole seconds, so 15.7 s shows as 00:15.
		Assert.Equal(string.Format("00:{0:00}", (int)time), Get<Text>("TextTotalTime").text);
		Assert.Equal("GameCompleteAudio", Played());
		Assert.Contains("Banner destroyed", Output);
	}

	[Fact]
	public void ResetHidesTheResultsAndDealsANewGameWithTheBanner()
	{
		Deal();
		GameObject[] old = All(Card);
		Get<MainGameCanvas>("MainGameCanvas").GoMainGameSuccessCanvas.SetActive(true);
		Forget();

		Run("click ResetButton");

		Assert.Null(Find("SuccessCanvas"));
		Assert.All(old, card => Assert.False(card));
		Assert.Equal(6, All(Card).Length);
		Assert.Contains("Banner shown", Output);
		Run("wait 2");
		Assert.Equal(new Vector3(1416, 371, 0), Place(6));
	}

	[Fact]
	public void TheDifficultyButtonCyclesEasyMediumHardWithANewGrid()
	{
		Deal();
		foreach (var level in new[] { new { cards = 12, image = "DifficultyMedium" }, new { cards = 20, image = "DifficultyHard" }, new { cards = 6, image = "DifficultyEasy" } })
		{
			GameObject[] old = All(Card);
			Run("click DifficultyButton", "wait 5");
			Assert.All(old, card => Assert.False(card));
			// Counts cards with x above 0, which leaves out any still waiting at x -2000; after 5
			// s even the 20 hard cards, a fifth of a second each, are dealt.
			Assert.Equal(level.cards, All(Card).Count(card => card.transform.position.x > 0));
			Assert.Equal(level.image, Get<RawImage>("DifficultyButton").texture.name);
		}
	}

	[Fact]
	public void AtEachDifficultyEveryKindOnTheBoardAppearsExactlyTwice()
	{
		Deal();
		// Thirty presses run through the three sizes ten times each; kinds are read at once,
		// before dealing, as Type needs only the board size.
		for (int round = 0; round < 30; round++)
		{
			Run("click DifficultyButton");
			int cards = All(Card).Length;
			Assert.All(Enumerable.Range(1, cards).GroupBy(Type), kind => Assert.Equal(2, kind.Count()));
			Assert.Equal(cards / 2, Enumerable.Range(1, cards).Select(Type).Distinct().Count());
		}
	}

	[Fact]
	public void BackShowsLoadingDestroysTheBannerAndReturnsToTheMenuWithoutAds()
	{
		Deal();
		Run("click BackButton");
		Assert.NotNull(Find("Loading"));
		Assert.Contains("Banner destroyed", Output);
		Run("wait 0.4");
		Assert.Equal("MatchingGame", Scene);
		Run("wait 0.2");
		Assert.Equal("MenuScreen", Scene);
		// The default of -1 tells an unset key from the 0 the game writes.
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAd", -1));
	}

	[Fact]
	public void EscapeReturnsToTheMenuAtOnceWithoutAds()
	{
		Deal();
		Run("key escape", "frames 1");
		Assert.Equal("MenuScreen", Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("ShowAd", -1));
	}
}
