# Writes silent placeholder XACT files (oldspace.xgs, gameWavs.xwb, gameSounds.xsb) beside
# this script, in the byte layout that MonoGame 3.8's AudioEngine, WaveBank and SoundBank read.
# Categories: Music (0), Default (1). One 0.1 s silent wave; music cues loop it forever.
import os, struct
MUSIC = ['oldspacetheme', 'endingmusic', 'menumusic']
SFX = ['ui_nav3', 'whistlenav', 'ui_click2', 'messagewhistle', 'whistle', 'laser1', 'laser2',
       'laser3', 'laser4', 'laser5', 'laser6', 'laser7', 'laser8', 'laserhunter1', 'laserhunter2',
       'explosionship', 'explosionasteroid', 'explosionweapon', 'sweep', 'Laser_Shoot18']
VOL = 180  # 0 dB
out = lambda name, data: open(os.path.join(os.path.dirname(os.path.abspath(__file__)), name), 'wb').write(data)

# Settings: header, 2 categories (max 255 instances, no fades, 0 dB, public; Music also background), names.
cats = struct.pack('<BHHBHBB', 255, 0, 0, 0, 0, VOL, 3) + struct.pack('<BHHBHBB', 255, 0, 0, 0, 0, VOL, 2)
out('oldspace.xgs', struct.pack('<4sHHHIIB7H11I', b'XGSF', 0, 42, 0, 0, 0, 1, 2, 0, 0, 0, 0, 0, 0,
                                77, 0, 0, 0, 0, 0, 77 + len(cats), 0, 0, 0, 0) + cats + b'Music\0Default\0')

# Wave bank v46: header, bank data, one 24-byte entry (16-bit mono PCM, 22050 Hz), wave data.
pcm = bytes(4410)
fmt = 0 | 1 << 2 | 22050 << 5 | 2 << 23 | 1 << 31
out('gameWavs.xwb', struct.pack('<4s12I', b'WBND', 46, 44, 52, 84, 136, 24, 0, 0, 0, 0, 160, len(pcm))
    + struct.pack('<II64sIII', 0, 1, b'gameWavs', 24, 0, 4) + struct.pack('<6I', 0, fmt, 0, len(pcm), 0, 0) + pcm)

# Sound bank: header, one simple cue per name (flags, sound offset), wave bank name, cue names, two sounds:
# a complex Music sound whose one clip plays track 0 looped forever (loop count 255), and a simple Default sound.
names = MUSIC + SFX
cues_at = 74
bank_at = cues_at + 5 * len(names)
names_at = bank_at + 64
table = '\0'.join(names).encode() + b'\0'
music_at = names_at + len(table)
sfx_at = music_at + 19
events_at = sfx_at + 12
cues = b''.join(struct.pack('<BI', 0, music_at if n in MUSIC else sfx_at) for n in names)
music = struct.pack('<BHBhBHB', 1, 0, VOL, 0, 0, 0, 1) + struct.pack('<BIHH', VOL, events_at, 0, 0)
sfx = struct.pack('<BHBhBHHB', 0, 1, VOL, 0, 0, 0, 0, 0)
events = struct.pack('<BIHBBHBBHH', 1, 1, 0, 0, 0, 0, 0, 255, 0, 0)
out('gameSounds.xsb', struct.pack('<4sHHHIIB4HB3H10I', b'SDBK', 0, 43, 0, 0, 0, 1, len(names), 0, 0, len(names),
                                  1, 2, len(table), 0, cues_at, 0, names_at, 0, 0, 0, bank_at, 0, 0, music_at)
    + cues + struct.pack('<64s', b'gameWavs') + table + music + sfx + events)
