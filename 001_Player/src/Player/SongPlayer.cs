/*
 * Plays Song records in list order on the calling thread: command 0 sounds Beep with freq for dur,
 * and command 1 sleeps dur milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Player
{
	class SongPlayer
	{
		List<WigUtils.Song> songList;

		public SongPlayer(List<WigUtils.Song> sl)
		{
			songList = sl;
		}

		public void PlaySong()
		{
			foreach (WigUtils.Song song in songList)
			{
				if (song.command == 0) WigUtils.Beep((UInt32)song.freq, (UInt32)song.dur);
				else if (song.command == 1) Thread.Sleep(song.dur);
			}
		}

	}
}
