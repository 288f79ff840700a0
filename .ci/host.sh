# Sourced before the tests and before starting the program: what the program needs from this
# Linux machine under Mono. Idempotent.
# - TZDIR: a folder where the Windows time zone id that ControladorLocal.Util.HoraAtualBrasilia
#   asks for links to America/Sao_Paulo.
# - The receipt printer: a CUPS-PDF queue named PDF (PDFs land in ~/PDF).
# - A display: Xvfb on :99 when there is none.
# - Sound: with no sound card, ALSA's default device becomes a null sink for the late-order
#   alert's sound (Mono's failing ALSA calls otherwise upset the program's open connections).
# - MONO_IOMAP=all, so that paths such as Html\pedido.html resolve.
# - LANG=pt_BR.UTF-8: Mono takes the shop's culture (pt-BR) from it, for amounts, dates and
#   parsed numbers; the C library's pt_BR.UTF-8 locale is generated so that the console's
#   encoding is UTF-8.
export TZDIR="${TMPDIR:-/tmp}/localsyvinex-tz"
mkdir -p "$TZDIR"
ln -sfn /usr/share/zoneinfo/America/Sao_Paulo "$TZDIR/E. South America Standard Time"

if ! lpstat -p PDF >/dev/null 2>&1; then
  pgrep -x cupsd >/dev/null || cupsd
  for _ in $(seq 40); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
  lpadmin -p PDF -v cups-pdf:/ -E -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
fi

if [ -z "${DISPLAY:-}" ]; then
  export DISPLAY=:99
  if ! pgrep -f "Xvfb :99" >/dev/null; then
    Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
    sleep 2
  fi
fi

if ! grep -qs '^ *[0-9]' /proc/asound/cards && [ ! -e "$HOME/.asoundrc" ]; then
  printf 'pcm.!default {\n  type null\n}\n' > "$HOME/.asoundrc"
fi

export MONO_IOMAP=all
export LANG=pt_BR.UTF-8
locale -a 2>/dev/null | grep -qix pt_BR.utf8 || localedef -i pt_BR -f UTF-8 pt_BR.UTF-8 2>/dev/null || true
