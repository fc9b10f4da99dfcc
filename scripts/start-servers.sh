#!/usr/bin/env bash
# Installs, configures and starts what the programs talk to on this machine:
# Postfix (SMTP, 127.0.0.1:25) and Dovecot (POP3 110, IMAP 143) with the mailboxes
# the runs and tests use, and CUPS with its PDF printer (pages land in ~/PDF).
# Mailboxes (user@localhost / password NAME1): eftpserver and eftpclient for runs; the tests use their own
# (eftpmail, eftplistener, eftpfiles, eftpplugins, eftpcommon, eftpmonitor) so that no test reads another's mail.
set -u
export DEBIAN_FRONTEND=noninteractive
need=""
for p in postfix dovecot-pop3d dovecot-imapd cups printer-driver-cups-pdf; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  echo "postfix postfix/main_mailer_type select Local only" | debconf-set-selections
  echo "postfix postfix/mailname string localhost" | debconf-set-selections
  apt-get install -y $need >/dev/null
fi

postconf -e "home_mailbox = Maildir/" "inet_interfaces = loopback-only" "inet_protocols = ipv4" \
  "mydestination = localhost, localhost.localdomain, \$myhostname" "message_size_limit = 52428800" \
  "mailbox_size_limit = 0"
cat > /etc/dovecot/conf.d/99-eftp.conf <<'CONF'
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
mail_location = maildir:~/Maildir
listen = 127.0.0.1
CONF

for user in eftpserver eftpclient eftpmail eftplistener eftpfiles eftpplugins eftpcommon eftpmonitor; do
  box=$user:${user}1
  id "$user" >/dev/null 2>&1 || useradd -m "$user"
  echo "$box" | chpasswd
  mkdir -p /home/$user/Maildir/{cur,new,tmp}
  chown -R "$user:$user" /home/$user/Maildir
done

postfix stop >/dev/null 2>&1; postfix start >/dev/null 2>&1
pkill dovecot >/dev/null 2>&1; sleep 0.5; dovecot >/dev/null 2>&1

# printing: CUPS and its PDF printer, the default printer
pgrep -x cupsd >/dev/null || cupsd >/dev/null 2>&1
for i in 1 2 3 4 5 6 7 8 9 10; do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd >/dev/null 2>&1
lpadmin -d PDF >/dev/null 2>&1

for port in 25 110 143; do
  for i in 1 2 3 4 5 6 7 8 9 10; do
    (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.5
  done
done
echo "mail server: smtp 127.0.0.1:25, pop3 :110, imap :143; printer: $(lpstat -d 2>/dev/null)"
