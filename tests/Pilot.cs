using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

// Steers a battle's leader with the VirtualButton pad from what `screen` shows, so a test plays by what it sees
// rather than by a recorded path: to item boxes (when asked), free heroes, then weak enemies; never onto its own
// chain or off the board; away from strong enemies; a worn-out leader hands the lead on (ButtonLeaderChange).
public sealed class Pilot
{
	public const string Start = "wait 6\ntap ButtonAdventure\nwait 1\ntap ButtonStart\nwait 5\ntap VirtualButton\ntap ButtonComplete";

	// Directions LEFT, UP, RIGHT, DOWN (turning back is +2): the pad's touch (VirtualButton1, 2, 4, 3) and the step
	// on the 18 x 18 board.
	static readonly string[] Touch = { "touch 1040 190", "touch 1180 190", "touch 1180 70", "touch 1040 70" };
	// The four-button scheme: a quarter of the screen, read diagonally (up-left LEFT, up-right UP, down-right RIGHT, down-left DOWN).
	static readonly string[] Quarters = { "touch 320 540", "touch 960 540", "touch 960 180", "touch 320 180" };
	static readonly int[] Dr = { 0, -1, 0, 1 }, Dc = { -1, 0, 1, 0 };

	readonly GameRun run_;
	readonly string[] touch_;
	public bool Boxes;               // steer to item boxes first
	public float Time;               // battle seconds flown
	int cur_ = 2, pending_ = 2, last_ = 171;   // heading, the turn asked for the next tile (RIGHT from the start tile)
	float swapped_ = -9;

	public Pilot(GameRun run, int seed, bool fourButtons = false)
	{
		run_ = run;
		touch_ = fourButtons ? Quarters : Touch;
		run.Start(seed);
		foreach (string c in (fourButtons ? Start.Replace("VirtualButton", "FourButton") : Start).Split('\n')) run.Send(c);
	}

	// Flies until a screen meets `done` (returned) or `seconds` of battle time pass (null); a screen each `step` s.
	public string Fly(float seconds, Func<string, bool> done, float step = 0.2f)
	{
		string screen = run_.Send("screen");
		for (float end = Time + seconds; Time < end; )
		{
			if (done(screen)) return screen;
			if (Steer(screen)) { screen = run_.Send("screen"); continue; }   // a touch takes 0.2 s itself
			screen = run_.Send("wait " + step.ToString(CultureInfo.InvariantCulture) + "\nscreen");
			Time += step;
		}
		return null;
	}

	static int Dist(int a, int r, int c) { return Math.Abs(a / 18 - r) + Math.Abs(a % 18 - c); }

	// Whether it touched the pad (or tapped the leader change).
	bool Steer(string screen)
	{
		var units = Regex.Matches(screen, @"unit (\w+) .+? tile (-?\d+) hp (\S+)/(\S+)( leader| chain)?")
			.Select(m => new { Cls = m.Groups[1].Value, Tile = int.Parse(m.Groups[2].Value), Hp = float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture),
				Max = float.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture), Role = m.Groups[5].Value.Trim() }).ToList();
		var leader = units.FirstOrDefault(u => u.Role == "leader");
		if (leader == null) return false;
		List<int> chain = units.Where(u => u.Role == "chain").Select(u => u.Tile).ToList();
		if (leader.Hp < leader.Max * 0.35f && Time > swapped_ + 2 && units.Any(u => u.Role == "chain" && u.Hp > leader.Hp * 2))
		{
			run_.Send("tap ButtonLeaderChange");
			swapped_ = Time;
			return false;
		}
		if (leader.Tile != last_) { cur_ = pending_; last_ = leader.Tile; }

		// Strong enemies (the boss, wave leaders) are kept at a distance until they are worn down.
		var enemies = units.Where(u => u.Cls == "cEnemy").ToList();
		List<int> strong = enemies.Where(e => e.Hp > Math.Max(150, leader.Hp * 0.8f)).Select(e => e.Tile).ToList();
		List<int> targets = Boxes ? Regex.Matches(screen, @"itembox \S+ tile (\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToList() : new List<int>();
		if (targets.Count == 0) targets = units.Where(u => u.Cls == "cHero" && u.Role == "" && u.Tile >= 0).Select(u => u.Tile).ToList();
		if (targets.Count == 0) targets = enemies.Select(e => e.Tile).Except(strong).ToList();
		if (targets.Count == 0 && chain.Count == 0) targets = strong;

		// The turn for the next tile (the leader turns on reaching it): the step after it nearest a target (one left
		// behind counts 2 more), on the board, off the chain; going straight wins a tie; no step beside a strong enemy.
		int nr = leader.Tile / 18 + Dr[cur_], nc = leader.Tile % 18 + Dc[cur_], best = -1;
		float bestScore = float.MaxValue;
		for (int d = 0; d < 4; d++)
		{
			if (d == (cur_ + 2) % 4 && chain.Count > 0) continue;   // turning back runs into the chain
			int ar = nr + Dr[d], ac = nc + Dc[d];
			if (ar < 0 || ar > 17 || ac < 0 || ac > 17 || chain.Contains(ar * 18 + ac)) continue;
			float score = targets.Count == 0 ? Dist(171, ar, ac)
				: targets.Min(t => Dist(t, ar, ac) + (Dr[d] * (t / 18 - ar) + Dc[d] * (t % 18 - ac) < 0 ? 2 : 0));
			score += (d == cur_ ? 0 : 0.5f) + (strong.Any(x => !targets.Contains(x) && Math.Abs(x / 18 - ar) <= 1 && Math.Abs(x % 18 - ac) <= 1) ? 20 : 0);
			if (score < bestScore) { bestScore = score; best = d; }
		}
		if (best >= 0 && best != pending_)
		{
			pending_ = best;
			run_.Send(touch_[best]);
			Time += 0.2f;
			return true;
		}
		return false;
	}
}
