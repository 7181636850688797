#!/usr/bin/env bash
# Runs the built updater the way its caller does, with eight arguments, on the X display that
# xvfb-run gives, against folders and a Mono registry of its own, and checks what it leaves.
exe=$(cd "$(dirname "$0")/.." && pwd)/src/bin/Debug/net48/SimulationObjectSiemensS7_PLC_UpdateStep.exe
cu=home/.mono/registry/CurrentUser/software/sim
lm="reg/LocalMachine/software/uninstall/sim app"
passed=0 failed=0

# A fresh folder: the old exe, and a downloaded file whose start leaves the mark "started".
setup() {
  T=$(mktemp -d); mkdir -p $T/home $T/reg $T/inst $T/dl
  printf '#!/bin/sh\ntouch %s/started\n' $T > $T/new; chmod +x $T/new; cp $T/new $T/dl/new
  echo old > $T/inst/Sim.exe
  args=(Sim $T/inst $T/dl/new 2.0 'Software\Sim' 'Software\Uninstall\Sim' App 2.1)
}
# key DIR [NAME VALUE]...: a registry key as Mono keeps it.
key() {
  local d=$T/$1; shift; mkdir -p "$d"
  { echo '<values>'; while [ $# -gt 0 ]; do echo "<value name=\"$1\" type=\"string\">$2</value>"; shift 2; done
    echo '</values>'; } > "$d/values.xml"
}
val() { tr -d '\n' < "$T/$1/values.xml" 2>/dev/null | grep -o "name=\"$2\"[^>]*>[^<]*" | sed 's/.*>//'; }
# Runs the updater and presses OK on each message box it shows; sets boxes and exited.
update() {
  (cd $T && HOME=$T/home MONO_REGISTRY_PATH=$T/reg MONO_IOMAP=all exec mono "$exe" "${args[@]}") &
  local pid=$! seen=" " n w; boxes=0 exited=0
  for n in $(seq 200); do
    kill -0 $pid 2>/dev/null || { exited=1; break; }
    for w in $(xdotool search --onlyvisible --name '^OK$' 2>/dev/null); do
      case "$seen" in *" $w "*) ;; *) seen="$seen$w "; boxes=$((boxes+1));; esac
      xdotool windowfocus $w key Return 2>/dev/null
    done
    sleep 0.3
  done
  kill $pid 2>/dev/null; sleep 1
}
# check NAME CONDITION...: passes when every condition holds.
check() {
  local name=$1 c bad=; shift
  for c; do eval "$c" || bad="$bad; $c"; done
  if [ -z "$bad" ]; then passed=$((passed+1)); echo "ok   $name"
  else failed=$((failed+1)); echo "FAIL $name:${bad#;}"; fi
  rm -rf $T
}

setup; key $cu Ver 1.0; key "$lm" DisplayVersion 1.0 DisplayName 'Sim 1.0'
cp /bin/sleep $T/Sim; $T/Sim 600 & sim=$!; disown
update
check "full update with the old program running" '[ $exited$boxes = 10 ]' '! ps -o stat= -p $sim | grep -qv Z' \
  'cmp -s $T/new $T/inst/Sim.exe' '[ ! -e $T/dl/new ]' '[ "$(val $cu Ver)" = 2.0 ]' \
  '[ "$(val "$lm" DisplayVersion)" = 2.1 ]' '[ "$(val "$lm" DisplayName)" = "Sim 2.1" ]' '[ -e $T/started ]'
kill -9 $sim 2>/dev/null

setup; key "$lm"; update
check "missing HKCU key, DisplayVersion and DisplayName" '[ $exited$boxes = 13 ]' '[ ! -e $T/$cu ]' \
  '[ -z "$(val "$lm" DisplayVersion)$(val "$lm" DisplayName)" ]' 'cmp -s $T/new $T/inst/Sim.exe' '[ -e $T/started ]'

setup; key $cu Other x; update
check "missing Ver and HKLM key" '[ $exited$boxes = 12 ]' '[ -z "$(val $cu Ver)" ]' '[ ! -e "$T/$lm" ]' \
  'cmp -s $T/new $T/inst/Sim.exe' '[ -e $T/started ]'

setup; key $cu Ver 1.0; key "$lm" DisplayVersion 1.0 DisplayName 'Sim 1.0'; rm $T/dl/new; update
check "missing downloaded file" '[ $exited$boxes = 11 ]' 'grep -sqx old $T/inst/Sim.exe' '[ "$(val $cu Ver)" = 1.0 ]' \
  '[ "$(val "$lm" DisplayVersion)" = 1.0 ]' '[ ! -e $T/started ]'

echo "$passed passed, $failed failed"
[ $failed = 0 ]
